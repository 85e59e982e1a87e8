/*
 * Holds the documenter's command-line settings in typed form. Each property is backed by its own
 * field, with no validation or conversion.
 */
namespace Devart.SytaTor.Documenter.ConsoleMode
{
    public class DocumenterCommandLineParameters : ConnectableCommandLineParameters
    {
        private string path;
        private string output;
        private string projFile;
        private string databases;
        /// <summary>
        /// Unlike the provider's nullable field, this cannot mark "not given"; it defaults to
        /// default(FileFormat) until set.
        /// </summary>
        private FileFormat documentFormat;
        private string author;
        private string copyright;
        private string created;
        private string docLogo;
        private string docTitle;
        private string docDescription;
        /// <summary>
        /// Defaults to false, so an unset value cannot be told apart from an explicit false.
        /// </summary>
        private bool breadcrumbs;

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        public string Output
        {
            get { return output; }
            set { output = value; }
        }

        public string ProjFile
        {
            get { return projFile; }
            set { projFile = value; }
        }

        public string Databases
        {
            get { return databases; }
            set { databases = value; }
        }

        public FileFormat DocumentFormat
        {
            get { return documentFormat; }
            set { documentFormat = value; }
        }

        public string Author
        {
            get { return author; }
            set { author = value; }
        }

        public string Copyright
        {
            get { return copyright; }
            set { copyright = value; }
        }

        public string Created
        {
            get { return created; }
            set { created = value; }
        }

        public string DocLogo
        {
            get { return docLogo; }
            set { docLogo = value; }
        }

        public string DocTitle
        {
            get { return docTitle; }
            set { docTitle = value; }
        }

        public string DocDescription
        {
            get { return docDescription; }
            set { docDescription = value; }
        }

        public bool Breadcrumbs
        {
            get { return breadcrumbs; }
            set { breadcrumbs = value; }
        }
    }
}
