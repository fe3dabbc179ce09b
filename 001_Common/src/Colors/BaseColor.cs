/*
 * Models one paint color for XML serialization: a number, a name, optional RGB hex text, a shine
 * value and paint-type flags. Derived classes supply ColorSource. The text properties build
 * display strings from these fields on each read.
 */
using System;
using System.Text;
using System.Xml.Serialization;

using Common.Utilities;

namespace Common.Colors
{
	/// <summary>
	/// Each XmlInclude lets XmlSerializer write and read the listed derived types when they are
	/// typed as BaseColor.
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(SpecificColors.VallejoColor))]
	[XmlInclude(typeof(SpecificColors.TamiyaColor))]
	[XmlInclude(typeof(SpecificColors.ANAColor))]
	[XmlInclude(typeof(SpecificColors.CitadelColor))]
	[XmlInclude(typeof(SpecificColors.BSColor))]
	[XmlInclude(typeof(SpecificColors.RevellColor))]
	[XmlInclude(typeof(SpecificColors.GunzeColor))]
	[XmlInclude(typeof(SpecificColors.P3Color))]
	[XmlInclude(typeof(SpecificColors.RLMColor))]
	[XmlInclude(typeof(SpecificColors.ReaperColor))]
	[XmlInclude(typeof(SpecificColors.TestorsColor))]
	[XmlInclude(typeof(SpecificColors.RALColor))]
	[XmlInclude(typeof(SpecificColors.HumbrolColor))]
	public abstract class BaseColor
	{
		private string name;

		public abstract KnownColorEnum ColorSource { get; }

		[XmlAttribute]
		public string Number { get; set; }

		[XmlAttribute]
		public string Name
		{
			// A null name is replaced by an empty string and stored, so this getter never returns
			// null.
			get { return name ?? (name = string.Empty); }
			set { name = value; }
		}

		/// <summary>
		/// Number "123" with Name "White" gives "123 - White"; an empty Name gives just "123".
		/// </summary>
		public string DisplayText
		{
			get
			{
				string displayText = Number;

				if (!string.IsNullOrEmpty(Name))
				{
					displayText += " - " + Name;
				}

				return displayText;
			}
		}

		[XmlAttribute]
		public string RGB { get; set; }

		public bool HasSpecificRGB
		{
			get { return !string.IsNullOrEmpty(RGB); }
		}

		/// <summary>
		/// The first three two-character pieces of RGB become red, green and blue through
		/// Hex.ToInt. RGB must hold at least three pieces, so callers can check HasSpecificRGB
		/// before reading this.
		/// </summary>
		public SharedColor Color {
			get
			{
				string[] colorBits = RGB.SplitBySubPieceLength(2);
				int red = Hex.ToInt(colorBits[0]);
				int green = Hex.ToInt(colorBits[1]);
				int blue = Hex.ToInt(colorBits[2]);

				return new SharedColor(red, green, blue);
			}
		}

		[XmlAttribute]
		public string Shine { get; set; }

		[XmlAttribute]
		public bool IsEnamel { get; set; }

		[XmlAttribute]
		public bool IsAcrylic { get; set; }

		[XmlAttribute]
		public bool IsAirBrush { get; set; }

		[XmlAttribute]
		public bool IsSpray { get; set; }

		[XmlAttribute]
		public bool IsClear { get; set; }

		[XmlAttribute]
		public string Serie { get; set; }

		public bool HasColorTypes
		{
			get { return IsEnamel || IsAcrylic || IsAirBrush || IsSpray || IsClear; }
		}

		protected bool HasShine
		{
			get { return !string.IsNullOrEmpty(Shine); }
		}

		/// <summary>
		/// " - " is added only when both parts exist. Shine "Matt" with IsAcrylic and IsSpray set
		/// gives "Matt - Acrylic/Spray"; Shine alone gives "Matt".
		/// </summary>
		public StringBuilder ColorAttributesText
		{
			get
			{
				var colorAttributesText = new StringBuilder();

				if (HasShine)
				{
					colorAttributesText.Append(Shine);

					if (HasColorTypes)
					{
						colorAttributesText.Append(" - ");
					}
				}

				if (HasColorTypes)
				{
					colorAttributesText.Append(ColorTypesText);
				}

				return colorAttributesText;
			}
		}

		/// <summary>
		/// Reached only from inside the HasColorTypes branch, so at least one flag is set and the
		/// builder is never empty here.
		/// </summary>
		private StringBuilder ColorTypesText
		{
			get
			{
				var typesText = new StringBuilder();

				if (IsEnamel)
				{
					typesText.Append("Enamel/");
				}

				if (IsAcrylic)
				{
					typesText.Append("Acrylic/");
				}

				if (IsAirBrush)
				{
					typesText.Append("Air Brush/");
				}

				if (IsSpray)
				{
					typesText.Append("Spray/");
				}

				if (IsClear)
				{
					typesText.Append("Clear/");
				}

				// Every type is appended with a trailing slash, so dropping the last character
				// removes the final one: "Enamel/Clear/" becomes "Enamel/Clear".
				typesText.RemoveLastCharacter();

				return typesText;
			}
		}
	}
}
