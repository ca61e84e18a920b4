/*
 * Holds a window's style settings, read from XML attributes as raw strings, plus an optional
 * Presentation built from a child element. WindowData compares these codes to answer questions
 * about type, modality, position and which title-bar boxes to show.
 */
namespace bravavia.gen.fmrt {
	using System;
	using System.Xml;

	[Serializable]
	public class WindowProperties {
		private string _Type;
		private string _Modality;
		private string _Position;
		private string _Sysmenu;
		private string _Maximize;
		private string _Minimize;
		private string _DialogBorder;
		private string _IsCustomAboutBox;
		private string _HelpId;
		private Presentation _Presentation;

		/// <summary>
		/// Leaves every setting and Presentation null, so WindowData's string checks against them
		/// give false.
		/// </summary>
		public WindowProperties() {
		}

		public WindowProperties(System.Xml.XmlNode node) {
			// Attribute names are matched exactly and case-sensitively; unknown attributes are
			// ignored and missing ones stay null.
			for (int i = 0; i < node.Attributes.Count; i++) {
				XmlAttribute a = node.Attributes[i];
				if (a.Name == "Type") {
					Type = a.Value;
				} else if (a.Name == "Modality") {
					Modality = a.Value;
				} else if (a.Name == "Position") {
					Position = a.Value;
				} else if (a.Name == "Sysmenu") {
					Sysmenu = a.Value;
				} else if (a.Name == "Maximize") {
					Maximize = a.Value;
				} else if (a.Name == "Minimize") {
					Minimize = a.Value;
				} else if (a.Name == "DialogBorder") {
					DialogBorder = a.Value;
				} else if (a.Name == "IsCustomAboutBox") {
					IsCustomAboutBox = a.Value;
				} else if (a.Name == "HelpId") {
					HelpId = a.Value;
				}
			}

			// Only children named Presentation are used. If several appear, the last one replaces
			// the earlier ones; with none, Presentation stays null.
			for (int i = 0; i < node.ChildNodes.Count; i++) {
				XmlNode child = node.ChildNodes[i];
				if (child.Name == "Presentation") {
					Presentation = new Presentation(child);
				}
			}
		}

		/// <summary>
		/// Values are kept exactly as read, with no trimming or validation, so " S" does not match
		/// "S" in WindowData's checks.
		/// </summary>
		public string Type {
			get {
				return _Type;
			}
			set {
				_Type = value;
			}
		}

		public string Modality {
			get {
				return _Modality;
			}
			set {
				_Modality = value;
			}
		}

		public string Position {
			get {
				return _Position;
			}
			set {
				_Position = value;
			}
		}

		public string Sysmenu {
			get {
				return _Sysmenu;
			}
			set {
				_Sysmenu = value;
			}
		}

		public string Maximize {
			get {
				return _Maximize;
			}
			set {
				_Maximize = value;
			}
		}

		public string Minimize {
			get {
				return _Minimize;
			}
			set {
				_Minimize = value;
			}
		}

		public string DialogBorder {
			get {
				return _DialogBorder;
			}
			set {
				_DialogBorder = value;
			}
		}

		public string IsCustomAboutBox {
			get {
				return _IsCustomAboutBox;
			}
			set {
				_IsCustomAboutBox = value;
			}
		}

		public string HelpId {
			get {
				return _HelpId;
			}
			set {
				_HelpId = value;
			}
		}

		public Presentation Presentation {
			get {
				return _Presentation;
			}
			set {
				_Presentation = value;
			}
		}
	}
}
