/*
 * Checks startup. A fresh trial opens on the four hives with the remaining days shown and no
 * message; a trial record dated 20 days back shows the expired message instead.
 */
using System.Windows.Forms;
using SmartReg;
using Xunit;

namespace SmartReg.Tests
{
	public class StartTests : Device
	{
		[Fact]
		public void MainScreenShowsTheFourHives()
		{
			Start();
			TreeView tree = Get<TreeView>("FolderTree");
			Assert.Equal(new[] { "HKEY_CLASSES_ROOT", "HKEY_CURRENT_USER", "HKEY_LOCAL_MACHINE", "HKEY_USERS" },
				new[] { tree.Nodes[0].Text, tree.Nodes[1].Text, tree.Nodes[2].Text, tree.Nodes[3].Text });
			Assert.Equal("Keys", ActiveMode);
			Assert.Equal("Trial Version (14 days remaining)", Get<Label>("ValueLabel").Text);
			Assert.Empty(Messages);
		}

		[Fact]
		public void ExpiredTrialShowsTheTrialMessageAndGoesNoFurther()
		{
			MainForm.WriteTrialRecord(System.DateTime.Now.AddDays(-20), System.DateTime.Now);
			Start();
			Assert.StartsWith(MessageTable.Messages[MessageTable.TrialExpiredIndex], Messages[0]);
			// Startup stops before the tree is filled.
			Assert.Equal(0, Get<TreeView>("FolderTree").Nodes.Count);
		}
	}
}
