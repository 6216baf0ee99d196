/*
 * Checks the registry model directly, without the form. It covers sorted enumeration and
 * case-insensitive lookup of subkeys and values, writing and reading back each value type, DWord
 * text in each number base, and the trial day count kept by MainForm's trial record.
 */
using System;
using System.Text;
using SmartReg;
using Xunit;

namespace SmartReg.Tests
{
	public class RegistryModelTests : Device
	{
		[Fact]
		public void SubkeysAndValuesEnumerateSortedAndDefaultIsListedAsDefault()
		{
			MakeKey(RegistryHive.HKLM, "Software\\Zeta");
			MakeKey(RegistryHive.HKLM, "Software\\alpha", "", "the default", "b", 5u, "A", "text");
			RegistryKey software = Key(RegistryHive.HKLM, "Software");
			// Sorting ignores case: an ordinal sort would put Zeta before alpha, since Z sorts
			// before a. Lookup by ALPHA also ignores case.
			Assert.Equal(new[] { "alpha", "Zeta" }, new[] { software.SubKeys[0].Name, software.SubKeys[1].Name });
			Assert.Equal("HKLM\\Software\\alpha", software.SubKeys["ALPHA"].NameIncludingRoot);

			RegistryKey alpha = Key(RegistryHive.HKLM, "Software\\alpha");
			// The empty-named value is the key's default, listed first as Default and readable
			// under that name; A and b again sort without regard to case.
			Assert.Equal(new[] { "Default", "A", "b" }, new[] { alpha.Values[0].ValueName, alpha.Values[1].ValueName, alpha.Values[2].ValueName });
			Assert.True(alpha.Values[0].IsDefault);
			Assert.Equal("the default", RegistryKey.GetStringValue(RegistryHive.HKLM, "Software\\alpha", "Default"));
			Assert.False(new RegistryKey(RegistryHive.HKLM, "none", "Software\\none").Exists);
		}

		[Fact]
		public void EachTypeIsWrittenAndReadBack()
		{
			MakeKey(RegistryHive.HKCU, "T");
			RegistryKey key = new RegistryKey(RegistryHive.HKCU, "T", "T");
			RegistryValue multi = new RegistryValue(ValueType.MultiString);
			multi.ValueName = "m";
			multi.StringValueArray = new[] { "one", "two" };
			// Binary data is given as space-separated hex pairs, so 00 FF 10 becomes the bytes 0,
			// 255 and 16.
			RegistryValue binary = new RegistryValue("b", "T", ValueType.Binary, "00 FF 10");
			RegistryValue expand = new RegistryValue("e", "T", ValueType.ExpandString, "%windir%");
			key.Open();
			key.SaveValue(multi);
			key.SaveValue(binary);
			key.SaveValue(expand);
			key.Close();
			key.LoadValues();
			Assert.Equal(new[] { "one", "two" }, key.Values["m"].StringValueArray);
			Assert.Equal(new byte[] { 0, 255, 16 }, key.Values["b"].Data);
			Assert.Equal("%windir%", key.Values["e"].StringValue);
			Assert.Equal(ValueType.ExpandString, key.Values["e"].Type);
		}

		[Theory]
		[InlineData("Decimal", 26u, "26")]
		[InlineData("Hexadecimal", 26u, "1A")]
		[InlineData("Binary", 26u, "11010")]
		[InlineData("Binary", 0u, "0")]
		public void DWordTextInEachBase(string numericBase, uint number, string text)
		{
			RegistryValue value = new RegistryValue("d", "", ValueType.DWord, BitConverter.GetBytes(number));
			value.NumericBase = numericBase;
			// Text follows the chosen base, so 26 reads as 26, 1A or 11010, and parsing that text
			// back must give the same number; zero in binary is 0, not an empty string.
			Assert.Equal(text, value.StringValue);
			Assert.Equal(number, BitConverter.ToUInt32(new RegistryValue(ValueType.DWord, numericBase, text).Data, 0));
		}

		[Fact]
		public void TrialStartsFreshAndExpiresAfterFourteenDaysOrWhenDatedAhead()
		{
			Assert.Equal(14, AppHelper.GetRemainingCount());
			// The expected counts fit fourteen minus the days since the first date: 13 days back
			// leaves 1, 14 days back leaves 0, and a first date in the future counts as expired.
			MainForm.WriteTrialRecord(DateTime.Now.AddDays(-13), DateTime.Now.AddDays(-1));
			Assert.Equal(1, AppHelper.GetRemainingCount());
			MainForm.WriteTrialRecord(DateTime.Now.AddDays(-14), DateTime.Now.AddDays(-14));
			Assert.Equal(0, AppHelper.GetRemainingCount());
			MainForm.WriteTrialRecord(DateTime.Now.AddDays(3), DateTime.Now);
			Assert.True(AppHelper.GetRemainingCount() <= 0);
		}
	}
}
