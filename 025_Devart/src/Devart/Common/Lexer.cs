using System;
using System.Collections.Generic;

namespace Devart.Common {
  /// <summary>
  /// What a token is. EndOfFile is the token after the last.
  /// </summary>
  public enum TokenType {
    Unknown = 0,
    Identifier = 1,
    Keyword = 2,
    Number = 3,
    String = 4,
    Symbol = 5,
    Comment = 6,
    Whitespace = 7,
    QuotedIdentifier = 8,
    EndOfFile = 9
  }

  /// <summary>
  /// What the lexer hands out: whitespace and comments are left out when asked.
  /// </summary>
  [Flags]
  public enum LexerBehavior {
    None = 0,
    SkipWhitespace = 0x1,
    SkipComments = 0x2,
    KeywordIds = 0x10,
    QuotedIdentifiers = 0x40
  }

  /// <summary>
  /// A token: its type, its keyword's id (0 for no keyword) and its text.
  /// </summary>
  public class Token {
    public Token(TokenType type, int id, string text) {
      Type = type;
      Id = id;
      Text = text;
    }

    public TokenType Type { get; }

    public int Id { get; }

    public string Text { get; }

    public override string ToString() => Text;
  }

  /// <summary>
  /// The SQL language the lexer reads: its keywords with their ids, and the delimiters that end
  /// a word.
  /// </summary>
  public static class LexerDefinitions {
    public static IDictionary<string, int> Language { get; } = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase) {
      { "SELECT", 3001 }, { "FROM", 3002 }, { "WHERE", 3003 }, { "AND", 3004 }, { "OR", 3005 }, { "NOT", 3006 },
      { "CHECK", 3007 }, { "READ", 3008 }, { "ONLY", 3009 }, { "WITH", 3010 }, { "OPTION", 3011 }, { "CONSTRAINT", 3012 }
    };

    public static string Delimiters { get; } = " \t\r\n,;()=<>+-*/|.'\"";
  }

  /// <summary>
  /// Reads a SQL text token by token: words (a keyword of the language gets its id), numbers,
  /// 'strings', "quoted names", -- and /* */ comments, whitespace and single symbols.
  /// </summary>
  public class Lexer {
    private readonly string text;
    private readonly IDictionary<string, int> language;
    private readonly string delimiters;
    private readonly LexerBehavior behavior;
    private int position;

    public Lexer(string text, IDictionary<string, int> language, string delimiters, LexerBehavior behavior) {
      this.text = text ?? string.Empty;
      this.language = language;
      this.delimiters = delimiters;
      this.behavior = behavior;
    }

    public Token GetNextToken() {
      while (true) {
        Token token = Read();
        if ((token.Type == TokenType.Whitespace && (behavior & LexerBehavior.SkipWhitespace) != 0)
          || (token.Type == TokenType.Comment && (behavior & LexerBehavior.SkipComments) != 0))
          continue;
        return token;
      }
    }

    private Token Read() {
      if (position >= text.Length)
        return new Token(TokenType.EndOfFile, 0, string.Empty);
      int start = position;
      char c = text[position];
      if (char.IsWhiteSpace(c)) {
        while (position < text.Length && char.IsWhiteSpace(text[position]))
          position++;
        return Make(TokenType.Whitespace, start);
      }
      if (c == '-' && At(1) == '-') {
        int end = text.IndexOf('\n', position);
        position = end < 0 ? text.Length : end;
        return Make(TokenType.Comment, start);
      }
      if (c == '/' && At(1) == '*') {
        int end = text.IndexOf("*/", position + 2, StringComparison.Ordinal);
        position = end < 0 ? text.Length : end + 2;
        return Make(TokenType.Comment, start);
      }
      if (c == '\'' || c == '"') {
        position++;
        while (position < text.Length && (text[position] != c || At(1) == c))
          position += text[position] == c ? 2 : 1;
        position = Math.Min(position + 1, text.Length);
        return Make(c == '\'' ? TokenType.String : (behavior & LexerBehavior.QuotedIdentifiers) != 0 ? TokenType.QuotedIdentifier : TokenType.Identifier, start);
      }
      if (delimiters.IndexOf(c) >= 0) {
        position++;
        return Make(TokenType.Symbol, start);
      }
      while (position < text.Length && delimiters.IndexOf(text[position]) < 0 && !char.IsWhiteSpace(text[position]))
        position++;
      string word = text.Substring(start, position - start);
      if (char.IsDigit(word[0]))
        return new Token(TokenType.Number, 0, word);
      if ((behavior & LexerBehavior.KeywordIds) != 0 && language.TryGetValue(word, out int id))
        return new Token(TokenType.Keyword, id, word);
      return new Token(TokenType.Identifier, 0, word);
    }

    private char At(int offset) => position + offset < text.Length ? text[position + offset] : '\0';

    private Token Make(TokenType type, int start) => new Token(type, 0, text.Substring(start, position - start));
  }
}
