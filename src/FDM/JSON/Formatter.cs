/*
 * Pretty-prints JSON text in one pass: the private constructor walks the characters, copies quoted
 * strings unchanged, drops whitespace outside them, and after each brace, bracket and comma starts
 * a new line indented four spaces per nesting level, writing ": " for colons. It tracks quoting
 * and array and object depth; a depth below zero, a misplaced quote or depths left unbalanced flag
 * the input, and ToString then returns the original text. Format is the only entry point.
 */
using System;
using System.Text;

namespace FDM.JSON
{
	internal class Formatter
	{
		/// <summary>
		/// For example, {"a":[1,2]} becomes { on its own line, then "a": [ one level in, 1, and 2
		/// on separate lines two levels in, then ] one level in and } at the left margin.
		/// </summary>
		private Formatter(string JSON)
		{
			if (null == JSON)
				throw new ArgumentNullException("JSON");
			
			this.json		 = JSON;
			this.jsonChars	 = this.json.ToCharArray();
			this.sb			 = new StringBuilder();
			this.index		 = 0;
			this.indentlevel = 0;
			this.quoted		 = false;
			this.arraydepth  = 0;
			this.objectdepth = 0;
			this.wronginput  = false;
			while (this.index < this.jsonChars.Length   &&   !this.wronginput)
			{
				// Inside a string every character but a quote is copied as is, so spaces and
				// brackets in values are kept.
				if (this.quoted   &&  '\"' != this.jsonChars[this.index])
				{
					this.sb.Append(this.jsonChars[this.index++]);
				}
				else
				{
					this.EatWhitespace();
					if (this.index < this.jsonChars.Length)
					{
						switch (this.jsonChars[this.index])
						{
						case '\"':
							// A quote as the very first character flags the input, so a top-level
							// string comes back unformatted.
							if (0 == this.index)
							{
								this.wronginput = true;
							}
							else if ('\\' == this.jsonChars[this.index - 1])
							{
								if (!this.quoted)
									this.wronginput = true;
								else
									this.sb.Append("\"");
							}
							else
							{
								this.quoted = !this.quoted;
								this.sb.Append("\"");
							}
							break;

						case '{':
							this.ObjectNestingDepth++;
							this.sb.Append('{');
							this.OutputNewLine();
							this.OutputIndentation(++this.indentlevel);
							break;

						case '}':
							this.ObjectNestingDepth--;
							this.OutputNewLine();
							this.OutputIndentation(--this.indentlevel);
							this.sb.Append('}');
							break;

						case ':':
							this.sb.Append(": ");
							break;

						case ',':
							this.sb.Append(',');
							this.OutputNewLine();
							this.OutputIndentation(this.indentlevel);
							break;

						case '[':
							this.ArrayNestingDepth++;
							this.sb.Append('[');
							this.OutputNewLine();
							this.OutputIndentation(++this.indentlevel);
							break;

						case ']':
							this.ArrayNestingDepth--;
							this.OutputNewLine();
							this.OutputIndentation(--this.indentlevel);
							this.sb.Append(']');
							break;

						default:
							this.sb.Append(this.jsonChars[this.index]);
							break;
						}

						++this.index;
					}
				}
			}

			// Unclosed openers can only be detected here; surplus closers were already flagged by
			// the depth setters.
			if (0 != this.ArrayNestingDepth   ||   0 != this.ObjectNestingDepth)
				this.wronginput = true;
		}

		private void EatWhitespace()
		{
			while (this.index < this.jsonChars.Length)
			{
				switch (this.jsonChars[this.index])
				{
				case ' ':
				case '\t':
				case '\r':
				case '\n':
					++this.index;
					break;

				default:
					return;
				}
			}
		}

		private void OutputIndentation(int Level)
		{
			// A negative level also means a surplus closer; nothing is indented and the input is
			// flagged.
			if (0 > Level)
			{
				this.wronginput = true;
				return;
			}

			for (int i=0; i<Level; i++)
			{
				this.sb.Append("    ");
			}
		}
		private void OutputNewLine()
		{
			if (0 < this.sb.Length)
				this.sb.Append(Environment.NewLine);
		}

		private int ArrayNestingDepth
		{
			get	{ return arraydepth; }
			set
			{
				if (0 > value)
				    this.wronginput = true;
				this.arraydepth = value;
			}
		}
		private int ObjectNestingDepth
		{
			get	{ return objectdepth; }
			set
			{
				if (0 > value)
				    this.wronginput = true;
				this.objectdepth = value;
			}
		}

		/// <summary>
		/// Once flagged, the untouched input comes back, so callers still get the original text
		/// rather than partial output.
		/// </summary>
		public override string ToString()
		{
			if (this.wronginput)
				return this.json;
			else
				return this.sb.ToString();
		}

		internal static string Format(string JSON)
		{
			Formatter		fmt;

			fmt = new Formatter(JSON);
			return fmt.ToString();
		}


		private string			json;
		private char[]			jsonChars; 
		private int				index;
		private StringBuilder	sb;
		private int				indentlevel;
		private bool			quoted;
		private int				arraydepth;
		private int				objectdepth;
		private bool			wronginput;
	}
}
