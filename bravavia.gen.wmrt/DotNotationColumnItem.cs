/*
 * Exposes one list column to dot-notation scripting: its data type, its current cell value, its
 * edit pattern, and its prompt's text, position, size, font and colors. The control is found again
 * by id when the non-serialized reference is missing. Prompt values are stored as strings and
 * converted to and from integers. Font and color getters fall back to the window's presentation
 * when the prompt does not set its own.
 */
namespace bravavia.gen.wmrt
{
	using System;
	using System.Text;
	using bravavia.gen.fmrt;
	
	[System.Serializable]
	public class DotNotationColumnItem
	{
		/// <summary>
		/// Not serialized, so after deserialization it is null and each member restores it through
		/// FindControl using _ControlId and _ParentWindow.
		/// </summary>
		[System.NonSerialized]
		private IControl _Control = null;
		private int _ControlId = 0;
		private Window _ParentWindow = null;

		private IDotNotationControl _Parent = null;
		public DotNotationColumnItem(IDotNotationControl listBox, IControl column)
		{
			_Parent = listBox;
			_Control = column;
			_ControlId = column.Id;
			_ParentWindow = column.ParentWindow;
		}

		public object Parent
		{
			get
			{
				return _Parent;
			}
			set
			{
				_Parent = value as IDotNotationControl;
			}
		}

		public string ObjectType
		{
			get
			{
				return "ListColumnItem";
			}
		}
		public string ColumnType
		{
			get
			{
				if (_Control == null) FindControl();
				string type = _Control.CtrlData.Domain.DomainType;
				// Only the first character of DomainType decides the type name; a letter not
				// listed here yields an empty string.
				switch (type[0])
				{
					case 'L':
						return "Long";
					case 'N':
						return "Decimal";
					case 'B':
						return "Double";
					case 'I':
						return "Short";
					case 'W':
						return "Fixed";
					case 'Q':
						return "TimeStamp";
					case 'T':
						return "Time";
					case 'D':
						return "Date";
					case 'A':
					case 'H':
					case 'J':
					case 'O':
					case 'S':
					case 'Y':
						return "Text";
					default:
						return "";
				}
			}
		}

		public string Value
		{
			get
			{
				string[,] tmp = _Parent.Value as string[,] ;
				// CurrentRow and CurrentColumn are 1-based, as set by DotNotationCollection.Item,
				// so row 1 and column 2 read element [0, 1] of the parent's value grid.
				return tmp[_Parent.CurrentRow - 1, _Parent.CurrentColumn - 1];
			}
		}

		public string EditedValue
		{
			get
			{
				return Value;
			}
		}

		public string EditPattern
		{
			get
			{
				if (_Control == null) FindControl();
				return _Control.CtrlData == null ? "" :
					_Control.CtrlData.Domain == null ? "" :
					_Control.CtrlData.Domain.Epattern == null ? "" : _Control.CtrlData.Domain.Epattern;
			}
			set
			{
				if (_Control == null) FindControl();
				if (_Control.CtrlData.Domain != null)
				{
					_Control.CtrlData.Domain.Epattern = value;
					// The new pattern is parsed right after it is stored, so the domain's
					// formatting matches the pattern just set.
					_Control.CtrlData.Domain.parseEpattern(_ParentWindow.UserExit);
					string[,] tmp = _Parent.Value as string[,] ;
				}
			}
		}

		public string Prompt
		{
			get
			{
				if (_Control == null) FindControl();
				return _Control.Prompt == null ? "" : _Control.Prompt.Attributes.Str;
			}
			set
			{
				if (_Control == null) FindControl();
				if (_Control.Prompt != null)
				{
					_Control.Prompt.Attributes.Str = value;
				}
			}
		}

		public int PromptLeft
		{
			get
			{
				if (_Control == null) FindControl();
				// Presentation coordinates are strings; when there is no prompt the getter parses
				// "0" and returns 0.
				return Convert.ToInt32(_Control.Prompt == null ? "0" : _Control.Prompt.Presentation.X);
			}
			set
			{
				if (_Control == null) FindControl();
				if (_Control.Prompt != null)
				{
					_Control.Prompt.Presentation.X = value.ToString();
				}
			}
		}
		public int PromptTop
		{
			get
			{
				if (_Control == null) FindControl();
				return Convert.ToInt32(_Control.Prompt == null ? "0" : _Control.Prompt.Presentation.Y);
			}
			set
			{
				if (_Control == null) FindControl();
				if (_Control.Prompt != null)
				{
					_Control.Prompt.Presentation.Y = value.ToString();
				}
			}
		}

		public int PromptWidth
		{
			get
			{
				if (_Control == null) FindControl();
				return Convert.ToInt32(_Control.Prompt == null ? "0" : _Control.Prompt.Presentation.Width);
			}
			set
			{
				if (_Control == null) FindControl();
				if (_Control.Prompt != null)
				{
					_Control.Prompt.Presentation.Width = value.ToString();
				}
			}
		}

		public int PromptHeight
		{
			get
			{
				if (_Control == null) FindControl();
				return Convert.ToInt32(_Control.Prompt == null ? "0" : _Control.Prompt.Presentation.Height);
			}
			set
			{
				if (_Control == null) FindControl();
				if (_Control.Prompt != null)
				{
					_Control.Prompt.Presentation.Height = value.ToString();
				}
			}
		}

		public string PromptFontType
		{
			get
			{
				if (_Control == null) FindControl();
				string type = "";
				if (_Control.Prompt != null)
				{
					type = _Control.Prompt.Presentation.FontType;
					// A prompt without its own font type inherits the window's font type.
					if (type == null) type = _Control.ParentWindow.WindowData.WindowProperties.Presentation.FontType;
				}
				if (type != null) return type;
				else return "";
			}
			set
			{
				if (_Control == null) FindControl();
				if (_Control.Prompt != null)
				{
					_Control.Prompt.Presentation.FontType = value;
				}
			}
		}

		public string PromptFontStyle
		{
			get
			{
				StringBuilder fonts = new StringBuilder();
				if (_Control == null) FindControl();
				if (_Control.Prompt != null)
				{
					Presentation p = _Control.ParentWindow.WindowData.WindowProperties.Presentation;
					// The window's presentation supplies all four style flags unless the prompt
					// sets a FontStyle, in which case the prompt's flags are used.
					if(_Control.Prompt.Presentation.FontStyle != null) p = _Control.Prompt.Presentation;
					if (p.Italic) fonts.Append("Italic ");
					if (p.Underline) fonts.Append("Underline ");
					if (p.Bold) fonts.Append("Bold ");
					if (p.Strikeout) fonts.Append("Strikeout ");
				}
				// Each set flag adds a word and a trailing space, so italic and bold give "Italic
				// Bold "; with no flags, or with no prompt, the result is "Normal".
				return fonts.Length > 0 ? fonts.ToString() : "Normal";
			}
			set
			{
				if (_Control == null) FindControl();
				if (_Control.Prompt != null)
				{
					_Control.Prompt.Presentation.FontStyle = value;
				}
			}
		}

		public int PromptFontSize
		{
			get
			{
				if (_Control == null) FindControl();
				string type = null;
				if (_Control.Prompt != null)
				{
					type = _Control.Prompt.Presentation.FontSize;
					if (type == null) type = _Control.ParentWindow.WindowData.WindowProperties.Presentation.FontSize;
				}
				if (type != null) return Convert.ToInt32(type);
				else return 0;
			}
			set
			{
				if (_Control == null) FindControl();
				if (_Control.Prompt != null)
				{
					_Control.Prompt.Presentation.FontSize = value.ToString();
				}
			}
		}

		public int PromptBackgroundColor
		{
			get
			{
				if (_Control == null) FindControl();
				string type = null;
				if (_Control.Prompt != null)
				{
					type = _Control.Prompt.Presentation.BackgroundColor;
					if (type == null) type = _Control.ParentWindow.WindowData.WindowProperties.Presentation.BackgroundColor;
				}
				// Colors are stored as hex strings; "ff0000" parses to 16711680, and that number
				// is passed through ConvertColor. A missing color passes 0.
				return _Control.ParentWindow.DotNotationWindow.ConvertColor(type != null ? Convert.ToInt32(type, 16) : 0);
			}
			set
			{
				if (_Control == null) FindControl();
				if (_Control.Prompt != null)
				{
					// The setter runs the value through ConvertColor and stores it as at least six
					// lowercase hex digits, so 255 is stored as "0000ff".
					_Control.Prompt.Presentation.BackgroundColor = _Control.ParentWindow.DotNotationWindow.ConvertColor(value).ToString("x6");
				}
			}
		}

		public int PromptForegroundColor
		{
			get
			{
				if (_Control == null) FindControl();
				string type = null;
				if (_Control.Prompt != null)
				{
					type = _Control.Prompt.Presentation.ForegroundColor;
					if (type == null) type = _Control.ParentWindow.WindowData.WindowProperties.Presentation.ForegroundColor;
				}
				return _Control.ParentWindow.DotNotationWindow.ConvertColor(type != null ? Convert.ToInt32(type, 16) : 0);
			}
			set
			{
				if (_Control == null) FindControl();
				if (_Control.Prompt != null)
				{
					_Control.Prompt.Presentation.ForegroundColor = _Control.ParentWindow.DotNotationWindow.ConvertColor(value).ToString("x6");
				}
			}
		}
		private void FindControl()
		{
			// Matching is by control id only; if no control matches, _Control stays null.
			foreach (Control c in _ParentWindow.Controls)
			{
				if (c.Id == _ControlId)
				{
					_Control = c;
					break;
				}
			}
		}
	}
}
