/*
 * Turns documenter settings from DocumenterCommandLineParameters into command-line attribute text.
 * AppendAttributeText matches each known attribute name, reads the matching setting and passes it
 * to the base class's formatting helpers. Names it does not handle fall through to the base
 * implementation. The two file options, projfile and doclogo, go through AppendFileAttributeText,
 * and GetFileAttributeValue supplies their paths while deferring other names to the base class.
 */
using System;
using System.IO;
using System.Text;
using Devart.SytaTor.Documenter.ConsoleMode;
using Devart.Shell;

namespace Devart.SytaTor.DataExport.ConsoleMode
{
	public class DocumenterCommandLineGenerator : ConnectableCommandLineGenerator
	{
		/// <summary>
		/// Values written for yes/no options such as breadcrumbs.
		/// </summary>
		protected const string YesConst = "Y";
		protected const string NoConst = "N";

		
		public DocumenterCommandLineGenerator(IIocContainer container, DocumenterCommandLineParameters parameters) : base(container, parameters)
		{
		}

		/// <summary>
		/// Each handled case returns at once, so only unmatched names reach the base call at the
		/// end. The constructor accepts only DocumenterCommandLineParameters, and the cast here
		/// relies on that.
		/// </summary>
		protected override void AppendAttributeText(StringBuilder sb, string attributeName)
		{
			DocumenterCommandLineParameters documenterParameters = (DocumenterCommandLineParameters)Parameters;
			switch (attributeName)
			{
				case "document":
					// document is written with a null value, unlike the other options, which each
					// pass a setting.
					AppendFormatedAttributeText(sb, attributeName, null, false, false, false);
					return;
				case "projfile":
					AppendFileAttributeText(sb, attributeName);
					return;
				case "database":
					AppendFormatedAttributeText(sb, attributeName, documenterParameters.Databases, false, false, false);
					return;
				case "documentformat":
					// DocumentFormat is written as its enum ToString name, with no further
					// mapping.
					AppendFormatedAttributeText(sb, attributeName, documenterParameters.DocumentFormat.ToString(), false, false, false);
					return;
				case "created":
					AppendFormatedAttributeText(sb, attributeName, documenterParameters.Created, true, false, false);
					return;
				case "author":
					AppendFormatedAttributeText(sb, attributeName, documenterParameters.Author, true, false, false);
					return;
				case "copyright":
					AppendFormatedAttributeText(sb, attributeName, documenterParameters.Copyright, true, false, false);
					return;
				case "doclogo":
					AppendFileAttributeText(sb, attributeName);
					return;
				case "doctitle":
					AppendFormatedAttributeText(sb, attributeName, documenterParameters.DocTitle, true, false, false);
					return;
				case "docdescription":
					AppendFormatedAttributeText(sb, attributeName, documenterParameters.DocDescription, true, false, false);
					return;
				case "breadcrumbs":
					// The boolean is written as Y or N; for example, Breadcrumbs true gives the
					// value Y.
					AppendFormatedAttributeText(sb, attributeName, documenterParameters.Breadcrumbs ? YesConst : NoConst, false, false, false);
					return;
				case "path":
					AppendFormatedAttributeText(sb, attributeName, documenterParameters.Path, false, false, false);
					return;
				case "output":
					AppendFormatedAttributeText(sb, attributeName, documenterParameters.Output, false, false, false);
					return;
			}
			base.AppendAttributeText(sb, attributeName); 
		}

		protected override string GetFileAttributeValue(string optionName)
		{
			DocumenterCommandLineParameters documenterParameters = (DocumenterCommandLineParameters)Parameters;
			switch (optionName)
			{
				case "doclogo":
					return documenterParameters.DocLogo;
				case "projfile":
					return documenterParameters.ProjFile;
			}
			return base.GetFileAttributeValue(optionName);
		}
		/// <summary>
		/// Returns the enum member's name in lower case; for example, a member named Example gives
		/// example.
		/// </summary>
		private string GetEnumName(Enum e) { return Enum.GetName(e.GetType(), e).ToLower(); }
	}
}
