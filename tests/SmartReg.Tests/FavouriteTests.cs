/*
 * Checks favourite keys: adding them from the key screen, their sorted order in the saved settings
 * and in the favourites list, removing one, the numbered shortcuts on the Favourites menu, and
 * going to a favourite whose key was deleted. Zed is created and added before Alpha\Inner, so only
 * sorting by path puts Alpha first.
 */
using System.Windows.Forms;
using SmartReg;
using Xunit;

namespace SmartReg.Tests
{
	public class FavouriteTests : Device
	{
		public FavouriteTests()
		{
			MakeKey(RegistryHive.HKLM, "Software\\Zed");
			MakeKey(RegistryHive.HKLM, "Software\\Alpha\\Inner");
			Start();
		}

		private void Add(string path)
		{
			// The add handler works on the current key, so the key is selected first.
			SelectKey(RegistryHive.HKLM, path);
			Click("OnAddFavouriteClicked");
		}

		[Fact]
		public void FavouritesAreSortedSavedAndListed()
		{
			Add("Software\\Zed");
			Add("Software\\Alpha\\Inner");
			// The first add's message is Messages[0], so index 1 holds the message from the second
			// add.
			Assert.Equal("HKLM\\Software\\Alpha\\Inner added to favourites", Messages[1]);
			AppSettings saved = new AppSettings();
			saved.Load();
			// Alpha\Inner is saved ahead of Zed even though it was added second.
			Assert.Equal(new[] { "HKLM\\Software\\Alpha\\Inner", "HKLM\\Software\\Zed" }, new[] { saved.Favourites[0].ToString(), saved.Favourites[1].ToString() });

			// A new form checks that favourites are read back from the saved settings.
			Form.Dispose();
			Start();
			Click("OnListAllClicked");
			Assert.Equal("Favourites", ActiveMode);
			ListView list = List("FavouritesListView");
			Assert.Equal(new[] { "HKLM\\Software\\Alpha\\Inner", "HKLM\\Software\\Zed" }, new[] { list.Items[0].Text, list.Items[1].Text });
			list.Items[1].Selected = true;
			// Done on the favourites list goes to the key of the selected favourite.
			Done();
			Assert.Equal("Keys", ActiveMode);
			Assert.Equal("HKLM\\Software\\Zed", CurrentKey.NameIncludingRoot);
		}

		[Fact]
		public void DeleteRemovesTheSelectedFavourite()
		{
			Add("Software\\Zed");
			Add("Software\\Alpha\\Inner");
			Click("OnListAllClicked");
			// Item 0 is Alpha\Inner after sorting.
			List("FavouritesListView").Items[0].Selected = true;
			Click("OnRemoveFavouriteClicked");
			AppSettings saved = new AppSettings();
			saved.Load();
			Assert.Single(saved.Favourites);
			Assert.Equal("HKLM\\Software\\Zed", saved.Favourites[0].ToString());
			Assert.Equal("HKLM\\Software\\Zed", List("FavouritesListView").Items[0].Text);
		}

		[Fact]
		public void ShortcutsFollowADelete()
		{
			Add("Software\\Zed");
			Add("Software\\Alpha\\Inner");
			Click("OnListAllClicked");
			List("FavouritesListView").Items[0].Selected = true;
			Click("OnRemoveFavouriteClicked");
			MenuItem favourites = Get<MenuItem>("KeysFavouritesMenuItem");
			// One favourite is left, and the menu holds 4 items with its shortcut last at index 3,
			// numbered 1. With two favourites there are 5, so three other items come before the
			// shortcuts.
			Assert.Equal(4, favourites.MenuItems.Count);
			Assert.Equal("1 HKLM\\Software\\Zed", favourites.MenuItems[3].Text);
			favourites.MenuItems[3].PerformClick();
			Assert.Equal("HKLM\\Software\\Zed", CurrentKey.NameIncludingRoot);
		}

		[Fact]
		public void ShortcutsGoToTheirFavourite()
		{
			Add("Software\\Zed");
			Add("Software\\Alpha\\Inner");
			MenuItem favourites = Get<MenuItem>("KeysFavouritesMenuItem");
			Assert.Equal(5, favourites.MenuItems.Count);
			SelectKey(RegistryHive.HKLM, "Software");
			// Index 4 is shortcut 2, Zed. OnFavouriteOneClicked then goes to shortcut 1,
			// Alpha\Inner.
			favourites.MenuItems[4].PerformClick();
			Assert.Equal("HKLM\\Software\\Zed", CurrentKey.NameIncludingRoot);
			Click("OnFavouriteOneClicked");
			Assert.Equal("HKLM\\Software\\Alpha\\Inner", CurrentKey.NameIncludingRoot);
		}

		[Fact]
		public void MissingKeySelectsTheDeepestThatExists()
		{
			Add("Software\\Alpha\\Inner");
			SelectKey(RegistryHive.HKLM, "Software\\Alpha\\Inner");
			// Deletes the favourite's key, so its shortcut points at a key that is gone.
			Click("OnDeleteKeyClicked");
			Click("OnFavouriteOneClicked");
			// The deepest ancestor that still exists is selected, and the last message reports the
			// missing key.
			Assert.Equal("HKLM\\Software\\Alpha", CurrentKey.NameIncludingRoot);
			Assert.Contains("no longer exists", Messages[Messages.Count - 1]);
		}
	}
}
