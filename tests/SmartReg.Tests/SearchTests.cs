/*
 * Exercises the search screen against a fixed tree. HKLM\Software\Needle\Deep holds data
 * containing NEEDLE, HKLM\Software\Other has a value named needle and one whose data is needle,
 * and HKCU\Needles also exists; HKLM\Software is selected before each test. The Search helper
 * fills the form, presses Done, waits for the status to report the run over, and returns the
 * result texts.
 */
using System;
using System.Windows.Forms;
using SmartReg;
using Xunit;

namespace SmartReg.Tests
{
	public class SearchTests : Device
	{
		public SearchTests()
		{
			MakeKey(RegistryHive.HKLM, "Software\\Needle\\Deep", "deep", "a NEEDLE here");
			MakeKey(RegistryHive.HKLM, "Software\\Other", "needle", 1u, "path", "needle");
			MakeKey(RegistryHive.HKCU, "Needles");
			Start();
			SelectKey(RegistryHive.HKLM, "Software");
		}

		/// <summary>
		/// Runs Find or Find All from the search screen and waits for the search thread.
		/// </summary>
		private string[] Search(string handler, string text, int mode, bool keys, bool values, bool data, bool caseSensitive, bool wholeRegistry)
		{
			Click(handler);
			Assert.Equal("Search", ActiveMode);
			Box("SearchTextBox").Text = text;
			Get<ComboBox>("SearchModeComboBox").SelectedIndex = mode;
			// Scope index 0 searches from the selected key and index 1 searches the whole
			// registry, as the HKCU result in ModesCaseAndScope shows.
			Get<ComboBox>("SearchScopeComboBox").SelectedIndex = wholeRegistry ? 1 : 0;
			Get<CheckBox>("SearchKeysCheckBox").Checked = keys;
			Get<CheckBox>("SearchValuesCheckBox").Checked = values;
			Get<CheckBox>("SearchDataCheckBox").Checked = data;
			Get<CheckBox>("CaseSensitiveCheckBox").Checked = caseSensitive;
			Done();
			// Polling with DoEvents keeps the form processing messages while waiting up to 20
			// seconds for a status starting with Search. The extra call afterwards gives remaining
			// queued messages a turn before the list is read.
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!Get<Label>("SearchStatusLabel").Text.StartsWith("Search ") && DateTime.Now < end)
				Application.DoEvents();
			Application.DoEvents();
			ListView results = List("ResultsListView");
			string[] found = new string[results.Items.Count];
			for (int i = 0; i < found.Length; i++)
				found[i] = results.Items[i].Text;
			return found;
		}

		[Fact]
		public void FindAllMatchesKeysValuesAndDataInTheSelectedKey()
		{
			string[] found = Search("OnFindAllClicked", "needle", 0, true, true, true, false, false);
			// Needle\Deep matches only by its data, since a NEEDLE here matches when case is
			// ignored. HKCU\Needles is absent because the scope is HKLM\Software.
			Assert.Equal(new[] { "HKLM\\Software\\Needle", "HKLM\\Software\\Needle\\Deep : deep", "HKLM\\Software\\Other : needle", "HKLM\\Software\\Other : path" }, found);
			Assert.Equal("SearchResults", ActiveMode);
			Assert.StartsWith("Search complete.", Get<Label>("SearchStatusLabel").Text);
			// Choosing result 2 and pressing Done opens the Values screen on that key with the
			// matching value selected.
			List("ResultsListView").Items[2].Selected = true;
			Done();
			Assert.Equal("Values", ActiveMode);
			Assert.Equal("HKLM\\Software\\Other", CurrentKey.NameIncludingRoot);
			Assert.Equal("needle", List("KeyListView").SelectedItems[0].Text);

			Click("OnPreviousResultsClicked");
			Assert.Equal(4, List("ResultsListView").Items.Count);
		}

		[Fact]
		public void ModesCaseAndScope()
		{
			// With mode 1, the data needle matches but a NEEDLE here does not. A case-sensitive
			// NEEDLE substring finds only the Deep data. The regex over the whole registry matches
			// both key names. A case-sensitive mode 1 key search finds nothing because the key
			// names are capitalised.
			Assert.Equal(new[] { "HKLM\\Software\\Other : path" }, Search("OnFindAllClicked", "needle", 1, false, false, true, true, false));
			Assert.Equal(new[] { "HKLM\\Software\\Needle\\Deep : deep" }, Search("OnFindAllClicked", "NEEDLE", 0, false, false, true, true, false));
			Assert.Equal(new[] { "HKCU\\Needles", "HKLM\\Software\\Needle" }, Search("OnFindAllClicked", "^needles?$", 2, true, false, false, false, true));
			Assert.Empty(Search("OnFindAllClicked", "needle", 1, true, false, false, true, false));
		}

		[Fact]
		public void InvalidExpressionAndBlankTextStartNothing()
		{
			Click("OnFindAllClicked");
			Box("SearchTextBox").Text = "(";
			Get<ComboBox>("SearchModeComboBox").SelectedIndex = 2;
			Done();
			Assert.StartsWith("Invalid regular expression", Messages[0]);
			Box("SearchTextBox").Text = "  ";
			Done();
			Assert.Equal("Search", ActiveMode);
		}

		[Fact]
		public void FindSelectsTheFirstMatchAndFindNextTheNext()
		{
			Search("OnFindClicked", "needle", 0, false, true, false, false, false);
			Assert.Equal("Values", ActiveMode);
			Assert.Equal("HKLM\\Software\\Other", CurrentKey.NameIncludingRoot);
			Assert.Equal("needle", List("KeyListView").SelectedItems[0].Text);
			Click("OnFindNextClicked");
			Assert.Contains("No more matches", Messages[0]);
		}

		[Fact]
		public void RegexEscapesKeepTheirMeaningWhenNotCaseSensitive()
		{
			// Lowercasing the pattern to ignore case would turn \D, a non-digit, into \d, a digit,
			// and the leading a would no longer match.
			Assert.Equal(new[] { "HKLM\\Software\\Needle\\Deep : deep" }, Search("OnFindAllClicked", "^\\D+ needle HERE$", 2, false, false, true, false, true));
		}

		[Fact]
		public void BackCancelsARunningSearchThenReturns()
		{
			Show("SearchResults");
			RegistryKey.IsSearchStopped = false;
			Set("IsLoading", true);
			Click("OnBackClicked");
			Assert.True(RegistryKey.IsSearchStopped);
			Assert.Equal("SearchResults", ActiveMode);
			RegistryKey software = Key(RegistryHive.HKLM, "Software");
			int found = 0;
			software.ResultFound = (sender, e) => found++;
			// With IsSearchStopped still set, a direct search reports no results at all.
			software.Search("needle", true, true, true, RegistryKey.SearchMode.Substring, false);
			Assert.Equal(0, found);
			Set("IsLoading", false);
			Click("OnBackClicked");
			Assert.Equal("Keys", ActiveMode);
		}
	}
}
