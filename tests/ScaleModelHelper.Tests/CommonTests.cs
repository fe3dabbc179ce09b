/*
 * Checks the Common search, sort, display text, XML and timer rules on a four-line color table.
 * Read parses that table afresh on every call, so a test that edits a line touches no other test.
 * Find lists the matching lines by the first digit of their RGB, in result order, so "1 2" means
 * the first and second lines matched, in that order.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

using Common.Colors;
using Common.Colors.Sorters;
using Common.Colors.SpecificColors;
using Common.Performance;

using ScaleModelHelper.Common.XML;

using Xunit;

namespace ScaleModelHelper.Tests
{
	/// <summary>
	/// The Common rules that searching and sorting rest on, on four lines read with XMLObject.
	/// </summary>
	public class CommonTests
	{
		private const string Xml = @"<ColorLines><ColorLine>
			<ColorLine RGB='111111'><Humbrol><Humbrol Number='60' Name='Scarlet' /></Humbrol>
				<Tamiya><Tamiya Number='X-7' Name='Red' /></Tamiya><Vallejo><Vallejo Number='70.957' Name='Flat Red' /></Vallejo></ColorLine>
			<ColorLine RGB='222222'><Humbrol><Humbrol Number='116' Name='Redwood' /></Humbrol><RLM><RLM Number='23' Name='Rot' /></RLM></ColorLine>
			<ColorLine RGB='333333'><Humbrol><Humbrol Number='9' Name='Dark Grey' /></Humbrol><Tamiya><Tamiya Number='X-12' Name='Gold Leaf' /></Tamiya></ColorLine>
			<ColorLine RGB='444444'><Testors><Testors Number='1730' Name='Light Gray' /></Testors><Vallejo><Vallejo Number='71.045' Name='Sea Grey' /></Vallejo>
				<P3><P3 Number='93005' Name='Cygnar Blue Base' /></P3></ColorLine>
			</ColorLine></ColorLines>";

		private static ColorLines Read()
		{
			var colorLines = (ColorLines)XMLObject.ReadXMLObject(new MemoryStream(Encoding.UTF8.GetBytes(Xml)), typeof(ColorLines));
			colorLines.BuildSearchIndex();
			return colorLines;
		}

		private static string Find(string filter, KnownColorEnum sortColumn = KnownColorEnum.None, ColorSortDirection direction = ColorSortDirection.Asc)
		{
			return string.Join(" ", ColorFilter.FilterAndSort(Read(), filter, sortColumn, direction).CollectedColorLines.Select(line => line.RGB.Substring(0, 1)));
		}

		[Fact]
		public void PlainWordsMatchAnyBrandByContainsAndQuotedWordsExactly()
		{
			Assert.Equal("1 2", Find("red"));
			Assert.Equal("1", Find("\"red\""));
			Assert.Equal("1 2 3 4", Find(string.Empty));
		}

		[Fact]
		public void AllWordsMustMatch()
		{
			Assert.Equal("3", Find("dark grey"));
			Assert.Equal(string.Empty, Find("dark red"));
		}

		[Fact]
		public void BrandPrefixNarrowsToTheFirstBrandItStarts()
		{
			Assert.Equal("2", Find("h:red"));
			Assert.Equal("2", Find("rl:rot"));
			// rl:rot finds RLM's Rot, but r:rot finds nothing, so the single letter r picks a
			// brand other than RLM.
			Assert.Equal(string.Empty, Find("r:rot"));
			Assert.Equal("4", Find("p3:cygnar"));
			// gunze gives no line at all, not every line as zz does below, so gunze counts as a
			// known brand prefix.
			Assert.Equal(string.Empty, Find("gunze:cygnar"));
		}

		[Fact]
		public void UnknownBrandPrefixLeavesAnEmptyWordThatMatchesEveryLine()
		{
			Assert.Equal("1 2 3 4", Find("zz:red"));
		}

		[Fact]
		public void BrandAndNumberSearchesThatBrandsNumbers()
		{
			Assert.Equal("1", Find("vallejo70"));
			Assert.Equal("2", Find("humbrol116"));
			Assert.Equal(string.Empty, Find("tamiya70"));
		}

		[Fact]
		public void GreyAndGrayFindBothSpellings()
		{
			Assert.Equal("3 4", Find("gray"));
		}

		[Fact]
		public void TamiyaNumberWithoutHyphenAlsoTriesTheHyphen()
		{
			Assert.Equal("3", Find("x12"));
		}

		[Fact]
		public void SortingUsesNaturalNumberOrderWithEmptiesLastBothWays()
		{
			Assert.Equal("3 1 2 4", Find(string.Empty, KnownColorEnum.Humbrol));
			Assert.Equal("2 1 3 4", Find(string.Empty, KnownColorEnum.Humbrol, ColorSortDirection.Desc));
			// Sorting by All leaves this table in its own order.
			Assert.Equal("1 2 3 4", Find(string.Empty, KnownColorEnum.All));
		}

		[Fact]
		public void BlackSortsLastByRgb()
		{
			ColorLines colorLines = Read();
			colorLines.CollectedColorLines[1].RGB = "000000";
			var sorted = ColorFilter.FilterAndSort(colorLines, string.Empty, KnownColorEnum.RGB, ColorSortDirection.Asc);
			Assert.Equal("000000", sorted.CollectedColorLines.Last().RGB);
		}

		[Fact]
		public void DisplayAndAttributeTextsJoinOnlyTheFilledParts()
		{
			// Only parts that are set are joined, and Shine is joined with " - ". A number alone
			// shows with no dash, and an empty color gives an empty attribute text.
			var color = new TestorsColor { Number = "1150", Name = "Red", Shine = "Gloss", IsEnamel = true, IsSpray = true };
			Assert.Equal("1150 - Red", color.DisplayText);
			Assert.Equal("Gloss - Enamel/Spray", color.ColorAttributesText.ToString());
			Assert.Equal("X-7", new TamiyaColor { Number = "X-7" }.DisplayText);
			Assert.Equal("Acrylic", new TamiyaColor { IsAcrylic = true }.ColorAttributesText.ToString());
			Assert.Equal("Matt", new TamiyaColor { Shine = "Matt" }.ColorAttributesText.ToString());
			Assert.Equal(string.Empty, new TamiyaColor().ColorAttributesText.ToString());
		}

		[Fact]
		public void XmlObjectWritesAndReadsBackAndRefusesMissingInput()
		{
			var written = new StringWriter();
			XMLObject.WriteXMLObject(written, typeof(ColorLines), Read());
			// The text is read back as UTF-16 bytes, which is StringWriter's own encoding.
			var read = (ColorLines)XMLObject.ReadXMLObject(new MemoryStream(Encoding.Unicode.GetBytes(written.ToString())), typeof(ColorLines));
			Assert.Equal("Flat Red", read.CollectedColorLines[0].VallejoColors[0].Name);

			Assert.Throws<ArgumentNullException>(() => XMLObject.ReadXMLObject((Stream)null, typeof(ColorLines)));
			// An empty stream and a null type fail with ArgumentNullException, like a null stream,
			// and not with an XML error.
			Assert.Throws<ArgumentNullException>(() => XMLObject.ReadXMLObject(new MemoryStream(), typeof(ColorLines)));
			Assert.Throws<ArgumentNullException>(() => XMLObject.ReadXMLObject(new MemoryStream(new byte[1]), (Type)null));
			Assert.Throws<FileNotFoundException>(() => XMLObject.ReadXMLObject(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml"), typeof(ColorLines)));
		}

		[Fact]
		public void PerformanceTimerRunsUntilEndedAndRestartingReplacesIt()
		{
			// Starting "load" a second time hands out a new timer. Stopping that new timer leaves
			// the first one running.
			PerformanceTimer first = PerformanceTimers.StartCount("load");
			PerformanceTimer second = PerformanceTimers.StartCount("load");
			Assert.NotSame(first, second);

			second.StopTimer();
			Assert.False(second.Running);
			Assert.True(first.Running);
			Assert.True(second.TotalTimeSpan >= TimeSpan.Zero);

			PerformanceTimer other = PerformanceTimers.StartCount("filter");
			// EndAllTimers stops "filter" but not the replaced "load" timer, so it only reaches
			// timers still registered under a name.
			PerformanceTimers.EndAllTimers();
			Assert.False(other.Running);
			Assert.True(first.Running);
		}
	}
}
