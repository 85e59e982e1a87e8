/*
 * Holds the fixed English texts the generators show: a name and description pair for each
 * generator, two message formats and the default text of the shuffled-text generator. Each
 * property is expression-bodied and returns the same literal on every read. DgInfo attributes name
 * these properties as strings together with ResourceSource = typeof(GeneratorsSR). A property must
 * therefore keep the exact name an attribute gives, e.g. GeneratorNameEAN13 for EAN13Generator.
 * Pairs match by suffix: GeneratorNameX goes with GeneratorDescriptionX.
 */
namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Texts of the engine's value generators: their names and descriptions (DgInfo) and their
	/// messages.
	/// </summary>
	public static class GeneratorsSR
	{
		/// <summary>
		/// The lorem ipsum and twaddle pairs belong to LoremIpsumGenerator and TwaddleGenerator,
		/// which both derive from TextGenerator and differ only in how they pick each word.
		/// </summary>
		public static string GeneratorNameLoremIpsum => "Lorem Ipsum";
		public static string GeneratorDescriptionLoremIpsum => "Fills text columns with lorem ipsum sentences";
		public static string GeneratorNameShuffledText => "Shuffled Text";
		public static string GeneratorDescriptionShuffledText => "Fills text columns with the words of a text in a shuffled order";
		public static string GeneratorNameTwaddle => "Twaddle";
		public static string GeneratorDescriptionTwaddle => "Fills text columns with sentences of made-up words";
		/// <summary>
		/// The text file, files folder, Python, query and table pairs describe generators that take
		/// their values from outside data; this class holds only their texts.
		/// </summary>
		public static string GeneratorNameTextFile => "Text File";
		public static string GeneratorDescriptionTextFile => "Fills columns with the lines of a text file";
		public static string GeneratorNameFilesFolder => "Files Folder";
		public static string GeneratorDescriptionFilesFolder => "Fills columns with the text or the bytes of the files in a folder";
		/// <summary>
		/// Used by RegularExpressionGenerator's DgInfo; RegularExpressionError below is the message
		/// of the RegularExpressionReader that this generator relies on.
		/// </summary>
		public static string GeneratorNameRegularExpression => "Regular Expression";
		public static string GeneratorDescriptionRegularExpression => "Fills columns with texts that match a regular expression";
		public static string GeneratorNamePython => "Python";
		public static string GeneratorDescriptionPython => "Fills columns with the values a Python script gives";
		public static string GeneratorNameQueryValues => "SQL Query";
		public static string GeneratorDescriptionQueryValues => "Fills columns with the values a query returns";
		public static string GeneratorNameTableValues => "Table or View";
		public static string GeneratorDescriptionTableValues => "Fills columns with the values of a column of a table or view";
		/// <summary>
		/// The constant pair and the four weighted-list variants follow;
		/// WeightedListGeneratorSingleValues uses the plain "Weighted List" pair.
		/// </summary>
		public static string GeneratorNameConstant => "Constant";
		public static string GeneratorDescriptionConstant => "Fills columns with one value";
		public static string GeneratorNameWeightedListSingleValues => "Weighted List";
		public static string GeneratorDescriptionWeightedListSingleValues => "Fills columns with values of a list, each drawn as often as its weight says";
		public static string GeneratorNameWeightedListNestedValues => "Nested Weighted List";
		public static string GeneratorDescriptionWeightedListNestedValues => "Fills columns with values of lists within a list, each drawn as often as its weight says";
		public static string GeneratorNameWeightedListRangeValues => "Weighted Ranges";
		public static string GeneratorDescriptionWeightedListRangeValues => "Fills columns with values of ranges, each range drawn as often as its weight says";
		public static string GeneratorNameWeightedListRegexValues => "Weighted Regular Expressions";
		public static string GeneratorDescriptionWeightedListRegexValues => "Fills columns with texts that match regular expressions, each expression drawn as often as its weight says";
		/// <summary>
		/// The IPv4 and Image pairs belong to IP4AddressGenerator and ImageGenerator, whose ranges
		/// and sizes come from their options types.
		/// </summary>
		public static string GeneratorNameIP4Address => "IPv4 Address";
		public static string GeneratorDescriptionIP4Address => "Fills text columns with IPv4 addresses";
		public static string GeneratorNameImage => "Image";
		public static string GeneratorDescriptionImage => "Fills binary columns with PNG images";
		public static string GeneratorNamePassword => "Password";
		public static string GeneratorDescriptionPassword => "Fills text columns with passwords of letters, digits and symbols";
		public static string GeneratorNameBirthDate => "Birth Date";
		public static string GeneratorDescriptionBirthDate => "Fills date columns with the birth dates of people of the given ages";
		/// <summary>
		/// From here to VIN, each pair names an identifier that ends in a check digit or character;
		/// the description says which, naming Luhn for the card and IMEI numbers.
		/// </summary>
		public static string GeneratorNameCreditCard => "Credit Card Number";
		public static string GeneratorDescriptionCreditCard => "Fills text columns with card numbers whose last digit is their Luhn check digit";
		public static string GeneratorNameCreditCardType => "Credit Card Type";
		public static string GeneratorDescriptionCreditCardType => "Fills text columns with the names of card types";
		public static string GeneratorNameAbaRtn => "ABA Routing Number";
		public static string GeneratorDescriptionAbaRtn => "Fills text columns with ABA routing transit numbers with their check digit";
		public static string GeneratorNameCASIN => "CAS Registry Number";
		public static string GeneratorDescriptionCASIN => "Fills text columns with CAS registry numbers with their check digit";
		public static string GeneratorNameCODEN => "CODEN";
		public static string GeneratorDescriptionCODEN => "Fills text columns with CODEN designations with their check character";
		public static string GeneratorNameCUSIP => "CUSIP";
		public static string GeneratorDescriptionCUSIP => "Fills text columns with CUSIP numbers with their check digit";
		/// <summary>
		/// This is EAN13Generator's pair. ISBN-13, ISMN-13 and ISSN-13 values are also EAN-13
		/// numbers, as the ISBN13 and ISMN13 generators show by using the same EanCheckDigit call.
		/// </summary>
		public static string GeneratorNameEAN13 => "EAN-13";
		public static string GeneratorDescriptionEAN13 => "Fills text columns with EAN-13 article numbers with their check digit";
		public static string GeneratorNameIMEI => "IMEI";
		public static string GeneratorDescriptionIMEI => "Fills text columns with IMEI numbers whose last digit is their Luhn check digit";
		public static string GeneratorNameIMEISV => "IMEISV";
		public static string GeneratorDescriptionIMEISV => "Fills text columns with IMEISV numbers: an IMEI without its check digit and a software version";
		public static string GeneratorNameIMO => "IMO Number";
		public static string GeneratorDescriptionIMO => "Fills text columns with IMO ship numbers with their check digit";
		public static string GeneratorNameISBN => "ISBN-10";
		public static string GeneratorDescriptionISBN => "Fills text columns with ten-character ISBNs with their check character";
		public static string GeneratorNameISBN13 => "ISBN-13";
		public static string GeneratorDescriptionISBN13 => "Fills text columns with thirteen-digit ISBNs with their check digit";
		public static string GeneratorNameISIN => "ISIN";
		public static string GeneratorDescriptionISIN => "Fills text columns with international securities identification numbers with their check digit";
		public static string GeneratorNameISMN => "ISMN-10";
		public static string GeneratorDescriptionISMN => "Fills text columns with ten-character ISMNs with their check digit";
		public static string GeneratorNameISMN13 => "ISMN-13";
		public static string GeneratorDescriptionISMN13 => "Fills text columns with thirteen-digit ISMNs with their check digit";
		public static string GeneratorNameISSN => "ISSN";
		public static string GeneratorDescriptionISSN => "Fills text columns with ISSNs with their check character";
		public static string GeneratorNameISSN13 => "ISSN-13";
		public static string GeneratorDescriptionISSN13 => "Fills text columns with ISSNs as EAN-13 numbers with their check digit";
		public static string GeneratorNameIban => "IBAN";
		public static string GeneratorDescriptionIban => "Fills text columns with international bank account numbers with their check digits";
		public static string GeneratorNameNHS => "NHS Number";
		public static string GeneratorDescriptionNHS => "Fills text columns with NHS numbers with their check digit";
		public static string GeneratorNamePostTrackingNumber => "Postal Tracking Number";
		public static string GeneratorDescriptionPostTrackingNumber => "Fills text columns with UPU S10 postal item numbers with their check digit";
		public static string GeneratorNameSEDOL => "SEDOL";
		public static string GeneratorDescriptionSEDOL => "Fills text columns with SEDOL codes with their check digit";
		public static string GeneratorNameUPC => "UPC-A";
		public static string GeneratorDescriptionUPC => "Fills text columns with UPC-A product codes with their check digit";
		public static string GeneratorNameVIN => "VIN";
		public static string GeneratorDescriptionVIN => "Fills text columns with vehicle identification numbers with their check character";
		/// <summary>
		/// {0} takes the whole expression and {1} the zero-based position where
		/// RegularExpressionReader stopped reading; e.g. the pattern "a)b" gives position 1.
		/// </summary>
		public static string RegularExpressionError => "The regular expression '{0}' is not valid at the character {1}";
		/// <summary>
		/// {0} is filled with the reason the script failed.
		/// </summary>
		public static string PythonScriptFailed => "The Python script failed: {0}";
		/// <summary>
		/// Default input of the Shuffled Text generator: a plain sentence of common words with no
		/// punctuation, so each space-separated part is a whole word.
		/// </summary>
		public static string ShuffledTextDefaultText => "The quick brown fox jumps over the lazy dog while the busy farmer counts his sheep in the green field near the old mill by the river";
	}
}
