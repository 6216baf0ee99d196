/*
 * Menu and command handlers for a registry-editing form. The menu builders attach click handlers.
 * Most handlers only switch screens through ShowScreen(ViewMode). Others act directly: they delete
 * keys through the parent key, put values or keys into CopiedValue/CopiedKey for Paste to use,
 * reorder multi-string items, and page the hex byte editor. The handlers share form state:
 * CurrentKey, SelectedValue, CopiedValue/CopiedKey, ScrollOffset/CursorIndex, and
 * Settings.Favourites, which stays index-aligned with FavouritesListView. Key deletion snapshots
 * the key's values and subkeys before the registry call, so the history entry can describe what
 * was removed.
 */
using System;
using System.Windows.Forms;

namespace SmartReg
{
	public partial class MainForm : System.Windows.Forms.Form
	{
    private void RestoreView()
    {
      // The trial count must be between 1 and 14 inclusive. A value of 0, a negative value or 15
      // shows the trial message and exits. A value such as 5 only refreshes the trial labels.
      int remaining = AppHelper.GetRemainingCount();
      if ( remaining <= 0 || remaining > 14 )
      {
        ShowTrialMessage();
        ExitApplication();
        return;
      }
      UpdateTrialLabels( remaining );
    }

    private void LayoutPanes()
    {

      // When both panes are shown, the tree and the value list split the panel height. Otherwise
      // they take the same rectangle.
      bool bothTree = Settings.ShowBothPanes;
      
      // Both controls always span the full panel width, whatever the pane settings are.
      FolderTree.Width = this.KeysPanel.Width;
      this.KeyListView.Width = this.KeysPanel.Width;
        
      if ( Settings.ShowNavInfo )
      {
        if ( bothTree )
        {
          // The label's height is taken off before halving. For a 300-pixel panel with a 20-pixel
          // label, the tree is 140 high and the list starts 140 below the tree's top.
          FolderTree.Height = ( this.KeysPanel.Height - this.KeyPathLabel.Height ) / 2;          
          KeyListView.Top = FolderTree.Top + FolderTree.Height;          
        }
        else
        {
          // In single-pane mode the list gets the same Top as the tree, so the two controls
          // overlap exactly.
          FolderTree.Height = this.KeysPanel.Height - this.KeyPathLabel.Height;          
          KeyListView.Top = FolderTree.Top;          
        }

        // The list always copies the tree's height, so each half, or the shared area, has the same
        // size.
        KeyListView.Height = FolderTree.Height;
        // The path label is placed directly under the list. With the numbers above, it sits 280
        // below the tree's top.
        KeyPathLabel.Top = KeyListView.Top + KeyListView.Height;      
        KeyPathLabel.Visible = true;
      } else {
        
        if ( bothTree )
        {
          // With no label the panel is split evenly. A 300-pixel panel gives 150 each.
          FolderTree.Height = this.KeysPanel.Height / 2;          
          KeyListView.Top = FolderTree.Top + FolderTree.Height;          
        }
        else
        {
          FolderTree.Height = this.KeysPanel.Height;          
          KeyListView.Top = FolderTree.Top;          
        }

        KeyListView.Height = FolderTree.Height;

        KeyPathLabel.Visible = false;         
      }

      // Column headers are hidden only when both panes are shown and value headings are turned
      // off. In every other case they are shown but cannot be clicked.
      if ( Settings.ShowValueHeadings || !bothTree )
        this.KeyListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
      else
        this.KeyListView.HeaderStyle = ColumnHeaderStyle.None;

    }

    /// <summary>
    /// Fills one tree level on demand. The node's Tag holds its RegistryKey. A node whose Tag is
    /// null is left unchanged.
    /// </summary>
    private void PopulateTreeNode( TreeNode rootNode )
    {
      RegistryKey currentKey = (RegistryKey) rootNode.Tag;
      if (currentKey != null)
      {
        // Clearing first removes any placeholder or earlier children, so repeated calls do not
        // duplicate nodes.
        rootNode.Nodes.Clear();

        foreach (RegistryKey subKey in currentKey.SubKeys)
        {          
          // Each child node keeps its RegistryKey in Tag, so later calls on that node can populate
          // it in turn.
          TreeNode newNode = new TreeNode(subKey.Name);
          newNode.Tag = subKey;

          rootNode.Nodes.Add(newNode);
          if (subKey.SubKeyCount > 0)
          {
            // The placeholder child gives the node something to expand before its real subkeys are
            // loaded.
            newNode.Nodes.Add("dummy");
          }
        }
      }
    }

    private void ShowValues( RegistryValueCollection values )
    {
      ShowValues( values, "" );
    }

    private void OnBackClicked(object sender, System.EventArgs e)
    {
      // On the search results screen, Back stops a running search and stays on the results. When
      // no search is running, or on any other screen, Back returns to the key view.
      ViewMode temp = this.ActiveMode;
      if ( temp == ViewMode.SearchResults )
      {
        if ( this.IsLoading )
          CurrentKey.StopSearch();
        else
          ShowScreen( ViewMode.Keys );
      }
      else
        ShowScreen( ViewMode.Keys );
    }

    /// <summary>
    /// Find and Find All open the same screen. IsFindAll records which one was chosen: false for
    /// a single match, true for all matches.
    /// </summary>
    private void OnFindClicked(object sender, System.EventArgs e)
    {
      IsFindAll = false;
      ShowScreen( ViewMode.Search );
    }

    private void OnFindNextClicked(object sender, System.EventArgs e)
    {
      // Find Next does nothing until a search has left a result to continue from.
      if ( LastSearchResult != null )
      {
        IsFindAll = false;
        // The search resumes from the last result in single-match mode, even if the previous
        // search was Find All.
        ContinueSearch( LastSearchResult );
      }
    }

    private void OnFindAllClicked(object sender, System.EventArgs e)
    {
      IsFindAll = true;
      ShowScreen( ViewMode.Search );
    }

    private void OnPreviousResultsClicked(object sender, System.EventArgs e)
    {
      ShowScreen( ViewMode.SearchResults );
    }

    private void OnRenameValueClicked(object sender, System.EventArgs e)
    {
      // Rename and Modify Binary do nothing without a selected value. Modify Binary opens the
      // binary editor whatever the value's type is.
      if ( SelectedValue != null )
        ShowScreen( ViewMode.RenameValue );
    }

    private void OnModifyBinaryClicked(object sender, System.EventArgs e)
    {
      if ( SelectedValue != null )
        ShowScreen( ViewMode.EditBinary );
    }

    private void OnRefreshClicked(object sender, System.EventArgs e)
    {
      // Refresh has no logic of its own; it re-enters the Keys screen.
      ShowScreen( ViewMode.Keys );
    }

    private void OnDeleteKeyClicked(object sender, System.EventArgs e)
    {
      ConfirmDeleteKey();
    }

    /// <summary>
    /// Asks for confirmation, with Yes as the default button, then deletes CurrentKey through its
    /// parent. On success it updates both the key model and the tree, then records a
    /// KeyDeletedChange.
    /// </summary>
    private void ConfirmDeleteKey()
    {
      string message = string.Format( "Are you sure you want to delete the key {0} ?", CurrentKey.Name );
      DialogResult result = AppHelper.ShowMessage( message, "SmartReg", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 );
      if ( result == DialogResult.Yes )
      {
        RegistryKey parentKey = CurrentKey.Parent;
        // A root key has no parent to delete it through, so the method returns silently even after
        // the user confirms.
        if ( parentKey == null )
          return;
        try
        {
          // The name, values and whole subkey tree are captured before the delete, because the key
          // cannot be read afterwards. They become the history entry.
          string keyName = CurrentKey.NameIncludingRoot;
          ChangeList values = BuildValueList( CurrentKey );
          ChangeList subKeys = BuildKeySnapshot( CurrentKey );
          // The parent is opened, the subkey deleted, and the change flushed before the handle is
          // closed.
          parentKey.Open();
          parentKey.DeleteSubKey( CurrentKey.Name );
          parentKey.Flush();
          parentKey.Close();
          // The cached SubKeys list and the parent's queried info are updated to match the
          // registry after the delete.
          parentKey.SubKeys.Remove( CurrentKey );
          parentKey.QueryInfo();
          // Selection moves to the parent node before the deleted node is removed, so the tree
          // never keeps a removed node selected. This assumes the selected node is CurrentKey's
          // node.
          TreeNode deletedNode = FolderTree.SelectedNode;
          FolderTree.SelectedNode = FolderTree.SelectedNode.Parent;
          deletedNode.Remove();
          FolderTree.Refresh();
          AddHistoryEntry( new KeyDeletedChange( DateTime.Now, keyName, values, subKeys ) );
        }
        catch ( KeyDeleteException )
        {
          // Only a KeyDeleteException closes the parent handle opened above. Any other exception
          // just shows its full text.
          parentKey.Close();
          AppHelper.ShowMessage( "Delete key failed" );
        }
        catch ( Exception ex )
        {
          AppHelper.ShowMessage( ex.ToString() );
        }
      }
    }

    /// <summary>
    /// Recursively snapshots the subtree below key as KeyPastedChange entries. Each entry holds the
    /// subkey's full path, its values and its own snapshot. For A→B→C, the result is [B(values B,
    /// [C(values C, [])])].
    /// </summary>
    private ChangeList BuildKeySnapshot( RegistryKey key )
    {
      ChangeList list = new ChangeList( Registry );
      // Subkeys are loaded when the cached list count differs from the reported SubKeyCount, so
      // the snapshot is not built from a partial list.
      if ( key.SubKeyCount != key.SubKeys.Count )
        key.LoadSubKeys();

      foreach ( RegistryKey subKey in key.SubKeys )
      {
        list.Add( new KeyPastedChange( DateTime.Now, subKey.NameIncludingRoot, BuildValueList( subKey ), BuildKeySnapshot( subKey ) ) );
      }
      return list;
    }

    /// <summary>
    /// Same recursion as BuildKeySnapshot, but it builds KeyTreePasteChange entries and gets each
    /// subkey's values from BuildValueNodeList.
    /// </summary>
    private ChangeList BuildKeyValueSnapshot( RegistryKey key )
    {
      ChangeList list = new ChangeList( Registry );
      if ( key.SubKeyCount != key.SubKeys.Count )
        key.LoadSubKeys();

      foreach ( RegistryKey subKey in key.SubKeys )
      {
        list.Add( new KeyTreePasteChange( DateTime.Now, subKey.NameIncludingRoot, BuildValueNodeList( subKey ), BuildKeyValueSnapshot( subKey ) ) );
      }
      return list;
    }

    private void OnNewStringClicked(object sender, System.EventArgs e)
    {
      // Each New handler seeds NewRegistryValue with its type. String, DWord and Expandable String
      // share the NewValue screen. Binary uses NewBinary, and Multi-String goes through
      // BeginMultiStringEdit instead.
      NewRegistryValue = new RegistryValue( ValueType.String );
      ShowScreen( ViewMode.NewValue );
    }

    private void OnNewBinaryClicked(object sender, System.EventArgs e)
    {
      NewRegistryValue = new RegistryValue( ValueType.Binary );
      ShowScreen( ViewMode.NewBinary );
    }

    private void OnNewDWordClicked(object sender, System.EventArgs e)
    {
      NewRegistryValue = new RegistryValue( ValueType.DWord );
      ShowScreen( ViewMode.NewValue );
    }

    private void OnNewMultiStringClicked(object sender, System.EventArgs e)
    {
      BeginMultiStringEdit();
      ShowScreen( ViewMode.NewMultiString );
    }

    private void OnNewExpandStringClicked(object sender, System.EventArgs e)
    {
      NewRegistryValue = new RegistryValue( ValueType.ExpandString );
      ShowScreen( ViewMode.NewValue );
    }

    private void OnNewKeyClicked(object sender, System.EventArgs e)
    {
      ShowScreen( ViewMode.NewKey );
    }

    private void OnCancelClicked(object sender, System.EventArgs e)
    {
      ShowScreen( ViewMode.Keys );
    }

    private void OnAddStringClicked(object sender, System.EventArgs e)
    {
      ShowScreen( ViewMode.AddMultiStringItem );
    }

    private void OnEditStringClicked(object sender, System.EventArgs e)
    {
      if ( StringListView.SelectedIndices.Count > 0 )
        ShowScreen( ViewMode.EditMultiStringItem );
    }

    private void OnDeleteStringClicked(object sender, System.EventArgs e)
    {
      if ( StringListView.SelectedIndices.Count > 0 )
      {
        // The default button is No (Button2), unlike the key-delete prompts, which default to Yes.
        DialogResult result = AppHelper.ShowMessage( "Are you sure you want to delete the selected string?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question,  MessageBoxDefaultButton.Button2 );
        if ( result == DialogResult.Yes )
        {
          // Only the first selected row is removed.
          int index = StringListView.SelectedIndices[0];
          ListViewItem item = StringListView.Items[index];
          this.StringListView.Items.Remove( item );
          if ( StringListView.Items.Count > 0 )
          {
            // After a delete, selection always goes back to the first item, not to the removed
            // item's neighbour. Deleting item 3 of 5 selects item 0.
            StringListView.Items[0].Selected = true;
            StringListView.Items[0].Focused = true;
            StringListView.EnsureVisible( 0 );
          }
          // The value is rewritten at once. If the list is now empty, it gets a zero-length string
          // array.
          SaveStringValues( CurrentRegistryValue );
        }
      }
    }

    private void OnCancelEditClicked(object sender, System.EventArgs e)
    {
      ShowScreen( ViewMode.Keys );
    }

    private void OnEditListValueClicked(object sender, System.EventArgs e)
    {
      // The edit screen is chosen by value type: Binary gets the byte editor, MultiString the
      // string list, and every other type the plain value editor.
      if ( KeyListView.SelectedIndices.Count > 0 )
      {
        ValueType vType = this.SelectedValue.Type;
        if ( vType == ValueType.Binary )
        {
          this.ShowScreen( ViewMode.EditBinary );
        } else if ( vType == ValueType.MultiString )
        {
          this.ShowScreen( ViewMode.EditMultiString );
        } else
        {
          this.ShowScreen( ViewMode.EditValue );
        }
      }
    }

    private void OnListAllClicked(object sender, System.EventArgs e)
    {
      ShowScreen( ViewMode.Favourites );
    }

    private void OnMoveStringUpClicked(object sender, System.EventArgs e)
    {
      if ( StringListView.SelectedIndices.Count > 0 )
      {
        // Moving an item is a remove followed by an insert one place earlier. An item at index 2
        // ends at index 1, and the first item does not move.
        int currentIndex = StringListView.SelectedIndices[0];
        if ( currentIndex > 0 )
        {
          ListViewItem movingItem = StringListView.Items[currentIndex];
          StringListView.Items.Remove( movingItem );
          StringListView.Items.Insert( currentIndex - 1, movingItem );
          movingItem.Selected = true;
          movingItem.Focused = true;
          StringListView.EnsureVisible( movingItem.Index );
          // Every move is saved at once, so the stored array order always follows the list order.
          SaveStringValues( CurrentRegistryValue );
        }
      }
    }

    private void OnMoveStringDownClicked(object sender, System.EventArgs e)
    {
      if ( StringListView.SelectedIndices.Count > 0 )
      {
        int currentIndex = StringListView.SelectedIndices[0];
        // The last item cannot move down. With 4 items, only indices 0 to 2 move.
        if ( currentIndex < StringListView.Items.Count-1 )
        {
          ListViewItem movingItem = StringListView.Items[currentIndex];
          StringListView.Items.Remove( movingItem );
          StringListView.Items.Insert( currentIndex+1, movingItem );
          movingItem.Selected = true;
          movingItem.Focused = true;
          StringListView.EnsureVisible( movingItem.Index );
          SaveStringValues( CurrentRegistryValue );
        }
      }
    }

    private void OnParentKeyClicked(object sender, System.EventArgs e)
    {
      // The Go To handlers select the target key, then switch to the key view only if another
      // screen is active.
      if ( CurrentKey.Parent != null )
      {
        SelectKey( CurrentKey.Parent );
        if ( this.ActiveMode != ViewMode.Keys )
          ShowScreen( ViewMode.Keys );
      }
    }

    private void OnFirstSiblingClicked(object sender, System.EventArgs e)
    {
      if ( CurrentKey.Parent != null )
      {
        // The first and last siblings come from the parent's SubKeys order. Both include
        // CurrentKey itself.
        SelectKey( CurrentKey.Parent.SubKeys[0] );
        if ( this.ActiveMode != ViewMode.Keys )
          ShowScreen( ViewMode.Keys );
      }
    }

    private void OnLastSiblingClicked(object sender, System.EventArgs e)
    {
      if ( CurrentKey.Parent != null )
      {
        SelectKey( CurrentKey.Parent.SubKeys[CurrentKey.Parent.SubKeys.Count - 1] );
        if ( this.ActiveMode != ViewMode.Keys )
          ShowScreen( ViewMode.Keys );
      }
    }

    private void OnRootKeyClicked(object sender, System.EventArgs e)
    {
      // Walks Parent links upward until it reaches a key with no parent, which is the top of
      // CurrentKey's hive.
      RegistryKey root = CurrentKey;
      while ( root.Parent != null )
      {
        root = root.Parent;
      }
      SelectKey( root );
      if ( this.ActiveMode != ViewMode.Keys )
        ShowScreen( ViewMode.Keys );
    }

    private void OnAddFavouriteClicked(object sender, System.EventArgs e)
    {
      Settings.Favourites.Add( new RegistryEntry( CurrentKey ) );
      // The list is sorted before it is saved, so the stored favourites are always in sorted
      // order.
      Settings.Favourites.Sort();
      Settings.Save();
      LoadFavourites();
      AppHelper.ShowMessage( string.Format( "{0} added to favourites", CurrentKey.NameIncludingRoot ) );
    }

    /// <summary>
    /// The list rows and Settings.Favourites are kept index-aligned, so the same index is removed
    /// from both.
    /// </summary>
    private void OnRemoveFavouriteClicked(object sender, System.EventArgs e)
    {
      if ( FavouritesListView.SelectedIndices.Count > 0 )
      {
        // The same index is removed from the settings list and from the view, then the view is
        // rebuilt.
        int index = FavouritesListView.SelectedIndices[0];
        this.Settings.Favourites.RemoveAt( index );
        this.FavouritesListView.Items.RemoveAt( index );
        LoadFavourites();

        if ( this.FavouritesListView.Items.Count > 0 )
        {
          // Selection stays at the removed index, which now holds the next entry. If the last
          // entry was removed, the new last entry is selected. Removing index 3 of 4 selects index
          // 2.
          if ( index < FavouritesListView.Items.Count ) 
          {
            FavouritesListView.Items[index].Selected = true;
            FavouritesListView.Items[index].Focused = true;
            FavouritesListView.EnsureVisible( index );
          }else
          {
            FavouritesListView.Items[FavouritesListView.Items.Count-1].Selected = true;
            FavouritesListView.Items[FavouritesListView.Items.Count-1].Focused = true;
            FavouritesListView.EnsureVisible( FavouritesListView.Items.Count-1 );
          }
        }

        // Settings are saved only after a removal actually happened.
        Settings.Save();
      }
    }

    private void OnAboutClicked(object sender, System.EventArgs e)
    {
      ShowScreen( ViewMode.About );
    }

    private void OnPurchaseClicked(object sender, System.EventArgs e)
    {
      AppHelper.ShowMessage( "To purchase this software please visit www.vendor.example", "Purchase" );
    }

    private void OnExitClicked(object sender, System.EventArgs e)
    {
      Application.Exit();
    }

    /// <summary>
    /// Copying a value clears any copied key (CopiedKey), so a later Paste handles the value.
    /// </summary>
    private void OnCopyValueClicked(object sender, System.EventArgs e)
    {
      if ( SelectedValue != null )
      {
        // The clone is stored in CopiedValue, and every Paste item is enabled.
        CopiedValue = (RegistryValue) SelectedValue.Clone();
        CopiedKey = null;
        KeysPasteMenuItem.Enabled = true;
        ValuesPasteMenuItem.Enabled = true;
        // UndoMenuItem and TreePasteMenuItem are built elsewhere and may not exist yet, hence the
        // null checks. TreePasteMenuItem comes from BuildContextMenu.
        if ( UndoMenuItem != null )
          UndoMenuItem.Enabled = true;
        if ( TreePasteMenuItem != null )
          TreePasteMenuItem.Enabled = true;
      }
    }

    private void OnPasteClicked(object sender, System.EventArgs e)
    {
      // A copied value takes priority over a copied key. A key is pasted only from the key view.
      if ( CopiedValue != null )
      {
        ShowScreen( ViewMode.PasteValue );
        return;
      }
      if ( CopiedKey != null && ActiveMode == ViewMode.Keys )
        ShowScreen( ViewMode.PasteKey );
    }

    private void OnCutClicked(object sender, System.EventArgs e)
    {
      CutValue();
    }

    /// <summary>
    /// Loads the whole current key, stores a clone of it in CopiedKey and clears CopiedValue. The
    /// key itself stays in the registry, and only the keys Paste item is enabled.
    /// </summary>
    private void CutValue()
    {
      // The wait cursor covers the load and the clone.
      Cursor.Current = Cursors.WaitCursor;
      CurrentKey.LoadAll();
      CopiedKey = (RegistryKey) CurrentKey.Clone();
      CopiedValue = null;
      KeysPasteMenuItem.Enabled = true;
      if ( UndoMenuItem != null )
        UndoMenuItem.Enabled = true;
      Cursor.Current = Cursors.Default;
    }

    private void OnDeleteSubkeyClicked(object sender, System.EventArgs e)
    {
      ConfirmDeleteSubkey();
    }

    private void OnOptionsClicked(object sender, System.EventArgs e)
    {
      ShowScreen( ViewMode.Options );
    }

    /// <summary>
    /// Works like ConfirmDeleteKey, but it also keeps a clone of the deleted key in CopiedKey, so
    /// the key can be pasted back afterwards.
    /// </summary>
    private void ConfirmDeleteSubkey()
    {
      string message = string.Format( "This will cause the subkey {0} to be deleted. Are you sure you want to continue?", CurrentKey.Name );
      DialogResult result = AppHelper.ShowMessage( message, "SmartReg", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 );
      // A root key has no parent to delete it through, so it is left as it is.
      if ( result == DialogResult.Yes && CurrentKey.Parent != null )
      {
        Cursor.Current = Cursors.WaitCursor;
        try
        {
          string keyName = CurrentKey.NameIncludingRoot;
          ChangeList values = BuildValueList( CurrentKey );
          ChangeList subKeys = BuildKeySnapshot( CurrentKey );
          // LoadAll runs before Clone, so the copy in CopiedKey reflects the key's loaded
          // contents.
          CurrentKey.LoadAll();
          CopiedKey = (RegistryKey) CurrentKey.Clone();
          CopiedValue = null;
          CurrentKey.Parent.Open();
          CurrentKey.Parent.DeleteSubKey( CurrentKey.Name );
          CurrentKey.Parent.Flush();
          CurrentKey.Parent.Close();
          CurrentKey.Parent.SubKeys.Remove( CurrentKey );
          CurrentKey.Parent.QueryInfo();
          TreeNode deletedNode = FolderTree.SelectedNode;
          FolderTree.SelectedNode = FolderTree.SelectedNode.Parent;
          deletedNode.Remove();
          FolderTree.Refresh();
          KeysPasteMenuItem.Enabled = true;
          if ( UndoMenuItem != null )
            UndoMenuItem.Enabled = true;
          AddHistoryEntry( new KeyDeletedChange( DateTime.Now, keyName, values, subKeys ) );
        }
        catch ( KeyDeleteException )
        {
          // The parent handle opened above is closed when the delete itself fails. The wait cursor
          // is reset after either path.
          CurrentKey.Parent.Close();
          AppHelper.ShowMessage( "Delete key failed" );
        }
        Cursor.Current = Cursors.Default;
      }
    }

    private void OnUndoClicked(object sender, System.EventArgs e)
    {
      // Undo and Redo hand off entirely to Tracker.Editor.
      Tracker.Editor.Undo();
    }

    private void OnRedoClicked(object sender, System.EventArgs e)
    {
      Tracker.Editor.Redo();
    }

    private void OnUndoValueClicked(object sender, System.EventArgs e)
    {
      if ( ChangeHistoryList.SelectedIndex > -1 )
      {
        // The entry is built before the undo runs, from the selected history item. It is logged
        // only when Undo returns true.
        UndoOfUndo entry = new UndoOfUndo( DateTime.Now, ChangeHistoryList.SelectedItem.KeyName, ChangeHistoryList.SelectedItem );
        if ( ChangeHistoryList.SelectedItem.Undo( Registry, true, true ) )
        {
          Cursor.Current = Cursors.WaitCursor;
          Tracker.Log( entry );
          Cursor.Current = Cursors.Default;
          // From the change-details screen, UndoStack is popped once before the form returns to
          // the key view.
          if ( ActiveMode == ViewMode.ChangeDetails )
            UndoStack.Pop();
          ShowScreen( ViewMode.Keys );
        }
      }
    }

    private void OnRedoValueClicked(object sender, System.EventArgs e)
    {
      if ( ChangeHistoryList.SelectedIndex > -1 )
      {
        // Mirrors OnUndoValueClicked for redo. An UndoOfRedo entry is logged only when Redo
        // returns true.
        UndoOfRedo entry = new UndoOfRedo( DateTime.Now, ChangeHistoryList.SelectedItem.KeyName, ChangeHistoryList.SelectedItem );
        if ( ChangeHistoryList.SelectedItem.Redo( Registry, true, true ) )
        {
          Cursor.Current = Cursors.WaitCursor;
          Tracker.Log( entry );
          Cursor.Current = Cursors.Default;
          if ( ActiveMode == ViewMode.ChangeDetails )
            UndoStack.Pop();
          ShowScreen( ViewMode.Keys );
        }
      }
    }

    private void OnChangeHistoryClicked(object sender, System.EventArgs e)
    {
      RefreshScreen();
      ShowScreen( ViewMode.History );
    }

    private void OnToggleViewClicked(object sender, System.EventArgs e)
    {
      // The check state is flipped first, so ReloadEntries rebuilds the list under the new
      // setting. Invalidate then repaints it.
      HideUndoRedoMenuItem.Checked = !HideUndoRedoMenuItem.Checked;
      ReloadEntries( false );
      ChangeHistoryList.Invalidate();
    }

    private void OnSelectFirstClicked(object sender, System.EventArgs e)
    {
      // First and Last do nothing on an empty history list.
      if ( ChangeHistoryList.Items.Count > 0 )
      {
        ChangeHistoryList.SelectedIndex = 0;
        ChangeHistoryList.EnsureVisible( 0 );
      }
    }

    private void OnSelectLastClicked(object sender, System.EventArgs e)
    {
      if ( ChangeHistoryList.Items.Count > 0 )
      {
        ChangeHistoryList.SelectedIndex = ChangeHistoryList.Items.Count - 1;
        ChangeHistoryList.EnsureVisible( ChangeHistoryList.SelectedIndex );
      }
    }

    private void OnImportClicked(object sender, System.EventArgs e)
    {
      ShowScreen( ViewMode.Import );
    }

    private void OnExportClicked(object sender, System.EventArgs e)
    {
      ShowScreen( ViewMode.ExportKey );
    }

    private void OnExportAllClicked(object sender, System.EventArgs e)
    {
      ShowScreen( ViewMode.ExportAll );
    }

    /// <summary>
    /// Advances one page, a page being HexByteBoxes.Count bytes, while ScrollOffset + page ≤
    /// Data.Length. With 8 boxes and 20 bytes the offset goes 0 → 8 → 16, then stops, because 24
    /// &gt; 20.
    /// </summary>
    private void PageForward()
    {
      int previousOffset = ScrollOffset;
      if ( ScrollOffset + HexByteBoxes.Count <= Data.Length )
        ScrollOffset += HexByteBoxes.Count;

      // The view is redrawn only when the offset actually changed.
      if ( ScrollOffset != previousOffset )
      {
        SelectActivePane();
        RefreshValueView();
      }
    }

    /// <summary>
    /// Steps back one page and clamps at 0. With 8 boxes, an offset of 20 goes to 12, then 4, then
    /// 0.
    /// </summary>
    private void PageBack()
    {
      int previousOffset = ScrollOffset;
      if ( ScrollOffset > HexByteBoxes.Count )
        ScrollOffset -= HexByteBoxes.Count;
      else
        ScrollOffset = 0;

      if ( ScrollOffset != previousOffset )
      {
        SelectActivePane();
        RefreshValueView();
      }
    }

    /// <summary>
    /// Each favourite shortcut uses a fixed index from 0 to 4 into Settings.Favourites.
    /// </summary>
    private void OnFavouriteOneClicked(object sender, System.EventArgs e)
    {
      GoToFavourite( Settings.Favourites[0] );
    }

    private void OnFavouriteTwoClicked(object sender, System.EventArgs e)
    {
      GoToFavourite( Settings.Favourites[1] );
    }

    private void OnFavouriteThreeClicked(object sender, System.EventArgs e)
    {
      GoToFavourite( Settings.Favourites[2] );
    }

    private void OnFavouriteFourClicked(object sender, System.EventArgs e)
    {
      GoToFavourite( Settings.Favourites[3] );
    }

    private void OnFavouriteFiveClicked(object sender, System.EventArgs e)
    {
      GoToFavourite( Settings.Favourites[4] );
    }

    /// <summary>
    /// If the active box has focus, its absolute position (box index + ScrollOffset), its text and
    /// the offset are recorded. Otherwise the box is focused. The rows are then refilled from
    /// ScrollOffset. For box 3 at offset 16, CursorIndex is 19.
    /// </summary>
    private void RefreshValueView()
    {
      if ( IsFiltered )
        inputPanel.Enabled = true;

      if ( ActiveEditor.Focused )
      {
        CursorIndex = ActiveEditor.Index + ScrollOffset;
        selectedText = ActiveEditor.Text;
        OriginalOffset = ScrollOffset;
      }
      else
        ActiveEditor.Focus();

      ActiveEditor.SelectAll();
      CursorIndex = ActiveEditor.Index + ScrollOffset;
      FillHexRows( Data, ScrollOffset );
    }

    /// <summary>
    /// After paging, the active editor is reset to the first box of whichever pane is checked.
    /// </summary>
    private void SelectActivePane()
    {
      if ( SelectedBytesItem.Checked )
        ActiveEditor = (ITextEditor) HexByteBoxes[0];
      else
        ActiveEditor = (ITextEditor) CharByteBoxes[0];
    }

    /// <summary>
    /// The hex boxes are enabled before one of them is focused, because a disabled control cannot
    /// take focus. The box is CursorIndex − ScrollOffset, so CursorIndex 19 at offset 16 focuses
    /// box 3.
    /// </summary>
    private void ShowLeftPane()
    {
      foreach ( ITextEditor editor in HexByteBoxes )
        editor.Enabled = true;

      ActiveEditor = (ITextEditor) HexByteBoxes[CursorIndex - ScrollOffset];
      ActiveEditor.Focus();

      foreach ( ITextEditor editor in CharByteBoxes )
        editor.Enabled = false;

      SelectedBytesItem.Checked = true;
      SelectedCharsItem.Checked = false;
    }

    /// <summary>
    /// Mirror of ShowLeftPane for the character boxes. The same index rule and the checked menu
    /// items keep the two panes exclusive.
    /// </summary>
    private void ShowRightPane()
    {
      foreach ( ITextEditor editor in CharByteBoxes )
        editor.Enabled = true;

      ActiveEditor = (ITextEditor) CharByteBoxes[CursorIndex - ScrollOffset];
      ActiveEditor.Focus();

      foreach ( ITextEditor editor in HexByteBoxes )
        editor.Enabled = false;

      SelectedBytesItem.Checked = false;
      SelectedCharsItem.Checked = true;
    }

    /// <summary>
    /// In filtered mode the base comes from check boxes, tested in the order Decimal, then
    /// Hexadecimal. If neither is checked, Binary is returned. Otherwise the combo box text is
    /// returned as it is.
    /// </summary>
    private string SelectedBaseString
    {
      get
      {

        if ( IsFiltered )
        {
          if ( DecimalCheckBox.Checked )
            return "Decimal";
          else if ( HexCheckBox.Checked )
            return "Hexadecimal";
          else
            return "Binary";

        }
        else
          return BaseComboBox.Text;
      }
    }

    /// <summary>
    /// Same selection rule as SelectedBaseString, applied to the list's check boxes and its combo.
    /// </summary>
    private string SelectedListBaseString
    {
      get
      {

        if ( IsFiltered )
        {
          if ( ListDecimalCheckBox.Checked )
            return "Decimal";
          else if ( ListHexCheckBox.Checked )
            return "Hexadecimal";
          else
            return "Binary";

        }
        else
          return listBaseCombo.Text;
      }
    }

    /// <summary>
    /// Same rule for text size: Small, then Medium, otherwise Large, or the combo text when not
    /// filtered.
    /// </summary>
    private string SelectedTextSize
    {
      get
      {

        if ( IsFiltered )
        {
          if ( SmallTextCheckBox.Checked )
            return "Small";
          else if ( MediumTextCheckBox.Checked )
            return "Medium";
          else
            return "Large";

        }
        else
          return textSizeCombo.Text;
      }
    }

    private void CreateNewKey()
    {

      // The name is trimmed both for the existence lookup and for creation, so surrounding spaces
      // cannot create a near-duplicate key.
      string newKeyName = NameTextBox.Text.Trim();
      RegistryKey existingKey = CurrentKey.SubKeys[newKeyName];
      if ( NameTextBox.Text.Trim().Length == 0 )
      {
        AppHelper.ShowMessage( "Please enter a name" );
        NameTextBox.Focus();
        return;
      }
      if ( existingKey != null )
      {
        AppHelper.ShowMessage( "Subkey already exists" );
        return;
      }
      try
      {
        // The key is created through an open, create, flush and close sequence, then CurrentKey's
        // subkeys are reloaded.
        CurrentKey.Open();
        CurrentKey.CreateKey( newKeyName );
        CurrentKey.Flush();
        CurrentKey.Close();
        CurrentKey.LoadSubKeys();
        FolderTree.Focus();
        // A node with no children gets a placeholder when the key now has subkeys, so it can
        // expand.
        if ( FolderTree.SelectedNode.Nodes.Count == 0 && CurrentKey.SubKeyCount > 0 )
          FolderTree.SelectedNode.Nodes.Add( "dummy" );

        // The node is collapsed and expanded again before its child nodes are searched for the new
        // name.
        FolderTree.SelectedNode.Collapse();
        FolderTree.SelectedNode.Expand();
        // Select key
        foreach ( TreeNode n in FolderTree.SelectedNode.Nodes )
        {
          if ( n.Text == newKeyName )
          {
            FolderTree.SelectedNode = n;
            break;
          }
        }
        // The entry records CurrentKey's path at this point, after the new node was selected.
        AddHistoryEntry( new KeyCreatedChange( DateTime.Now, CurrentKey.NameIncludingRoot ) );
        ShowScreen( ViewMode.Keys );
      }
      catch ( RegistryException )
      {
        // A RegistryException closes the handle opened above before the error is reported.
        CurrentKey.Close();
        AppHelper.ShowMessage( "Error creating new key." );
      }
      

    }

    /// <summary>
    /// Compares lengths first, then each byte in order, and stops at the first difference. [1,2]
    /// against [1,3] returns false at index 1.
    /// </summary>
    private bool SameBytes( byte[] oldValue, byte[] newValue )
    {
      if ( oldValue.Length != newValue.Length )
        return false;

      for ( int i = 0; i < oldValue.Length; i++ )
      {
        if ( oldValue[i] != newValue[i] )
          return false;
      }
      return true;
    }

    private void StartSearch()
    {
      // A search starts only for non-blank text. The results are cleared and the screen switched
      // before Find runs.
      if ( SearchTextBox.Text.Trim().Length > 0 )
      {
        ResultsListView.Items.Clear();
        ShowScreen( ViewMode.SearchResults );
        Find();        
      }
    }

    private void CancelSearch()
    {
      try
      {
        // LastSearchResult is cleared first, so Find Next has nothing to resume from. Any
        // exception from ContinueSearch(null) is reported rather than thrown.
        LastSearchResult = null;
        ContinueSearch( null );
      }
      catch ( Exception ex )
      {
        AppHelper.ShowMessage( "Problem finding text: " + ex.Message, "SmartReg" );
      }
    }

    private void OnEditValueClicked(object sender, System.EventArgs e)
    {
      // Same type dispatch as OnEditListValueClicked, but without checking for a selected row.
      ValueType vType = this.SelectedValue.Type;
      if ( vType == ValueType.Binary )
      {
        this.ShowScreen( ViewMode.EditBinary );
      } else if ( vType == ValueType.MultiString )
      {
        this.ShowScreen( ViewMode.EditMultiString );
      }else
      {
        this.ShowScreen( ViewMode.EditValue );
      }
    }

    private void SaveStringValues( RegistryValue valueToUpdate )
    {
      // The array is sized to the item count, and each string is placed at its item's Index, so
      // list order becomes value order.
      string[] strings = new string[StringListView.Items.Count];
      foreach ( ListViewItem item in StringListView.Items )
      {
        strings[item.Index] = item.Text;
      }
      valueToUpdate.StringValueArray = strings;
    }

    private MainMenu BuildBaseMenu()
    {
      // Each call creates a fresh pair of items and reassigns LeftMenuItem and RightMenuItem. The
      // fields therefore always refer to the most recently built menu. Left is wired to
      // OnDoneClicked and Right to OnBackClicked.
      MainMenu menu = new MainMenu();
      RightMenuItem = new MenuItem();
      RightMenuItem.Click += new EventHandler( OnBackClicked );
      LeftMenuItem = new MenuItem();
      LeftMenuItem.Click += new EventHandler( OnDoneClicked );
      menu.MenuItems.Add( LeftMenuItem );
      menu.MenuItems.Add( RightMenuItem );
      return menu;
    }

    private MainMenu BuildFullMenu( ref MenuItem favouritesMenu )
    {
      MainMenu menu = BuildBaseMenu();
      LeftMenuItem.Text = "Keys";
      RightMenuItem.Text = "Menu";

      // The New submenu offers the same entries as the tree context menu, wired to the same
      // handlers.
      MenuItem newItem = AddMenuItem( RightMenuItem, "New", null );
      AddMenuItem( newItem, "Key", new EventHandler( OnNewKeyClicked ) );
      AddMenuItem( newItem, "-", null );
      AddMenuItem( newItem, "String", new EventHandler( OnNewStringClicked ) );
      AddMenuItem( newItem, "Binary", new EventHandler( OnNewBinaryClicked ) );
      AddMenuItem( newItem, "DWord", new EventHandler( OnNewDWordClicked ) );
      AddMenuItem( newItem, "Multi-String", new EventHandler( OnNewMultiStringClicked ) );
      AddMenuItem( newItem, "Expandable String", new EventHandler( OnNewExpandStringClicked ) );

      MenuItem editItem = AddMenuItem( RightMenuItem, "Edit", null );
      ValuesUndoMenuItem = AddMenuItem( editItem, "Undo", new EventHandler( OnUndoClicked ) );
      ValuesRedoMenuItem = AddMenuItem( editItem, "Redo", new EventHandler( OnRedoClicked ) );
      // Undo and Redo start enabled according to UndoEnabled and RedoEnabled.
      ValuesUndoMenuItem.Enabled = UndoEnabled;
      ValuesRedoMenuItem.Enabled = RedoEnabled;
      AddMenuItem( editItem, "-", null );
      AddMenuItem( editItem, "Delete Value", new EventHandler( OnDeleteValueClicked ) );
      AddMenuItem( editItem, "Rename Value", new EventHandler( OnRenameValueClicked ) );
      AddMenuItem( editItem, "-", null );
      AddMenuItem( editItem, "Cut Value", new EventHandler( OnCutValueClicked ) );
      AddMenuItem( editItem, "Copy Value", new EventHandler( OnCopyValueClicked ) );
      ValuesPasteMenuItem = AddMenuItem( editItem, "Paste", new EventHandler( OnPasteClicked ) );
      // Paste starts enabled only when a value has been copied. A copied key is not considered
      // here.
      if ( CopiedValue == null )
        ValuesPasteMenuItem.Enabled = false;
      AddMenuItem( editItem, "-", null );
      AddMenuItem( editItem, "Modify Binary Data", new EventHandler( OnModifyBinaryClicked ) );
      AddMenuItem( RightMenuItem, "-", null );

      MenuItem searchItem = AddMenuItem( RightMenuItem, "Search", null );
      AddMenuItem( searchItem, "Find", new EventHandler( OnFindClicked ) );
      AddMenuItem( searchItem, "Find Next", new EventHandler( OnFindNextClicked ) );
      AddMenuItem( searchItem, "-", null );
      AddMenuItem( searchItem, "Find All", new EventHandler( OnFindAllClicked ) );
      PreviousResultsMenuItem = AddMenuItem( searchItem, "Previous results", new EventHandler( OnPreviousResultsClicked ) );

      // The Favourites submenu is handed back through the ref parameter, so the caller can add
      // entries to it.
      favouritesMenu = AddMenuItem( RightMenuItem, "Favourites", null );
      AddMenuItem( favouritesMenu, "Add Selected Value", new EventHandler( OnAddFavouriteClicked ) );
      AddMenuItem( favouritesMenu, "List All", new EventHandler( OnListAllClicked ) );

      MenuItem goToItem = AddMenuItem( RightMenuItem, "Go To", null );
      AddMenuItem( goToItem, "Parent Key", new EventHandler( OnParentKeyClicked ) );
      AddMenuItem( goToItem, "First Sibling", new EventHandler( OnFirstSiblingClicked ) );
      AddMenuItem( goToItem, "Last Sibling", new EventHandler( OnLastSiblingClicked ) );
      AddMenuItem( goToItem, "Root Key", new EventHandler( OnRootKeyClicked ) );
      AddMenuItem( RightMenuItem, "-", null );

      MenuItem toolsItem = AddMenuItem( RightMenuItem, "Tools", null );
      AddMenuItem( toolsItem, "Change History", new EventHandler( OnChangeHistoryClicked ) );
      AddMenuItem( toolsItem, "-", null );
      AddMenuItem( toolsItem, "Import", new EventHandler( OnImportClicked ) );
      AddMenuItem( toolsItem, "Export", new EventHandler( OnExportClicked ) );
      AddMenuItem( toolsItem, "Export All", new EventHandler( OnExportAllClicked ) );

      AddMenuItem( RightMenuItem, "Options", new EventHandler( OnOptionsClicked ) );
      AddMenuItem( RightMenuItem, "About", new EventHandler( OnAboutClicked ) );
      AddMenuItem( RightMenuItem, "Purchase", new EventHandler( OnPurchaseClicked ) );
      AddMenuItem( RightMenuItem, "Exit", new EventHandler( OnExitClicked ) );
      return menu;
    }

    private void BuildContextMenu()
    {
      // Adds items to the existing TreeContextMenu rather than building a new menu, and sets the
      // TreeUndo, TreeRedo and TreePaste fields.
      MenuItem newItem = AddMenuItem( TreeContextMenu, "New", null );
      AddMenuItem( newItem, "Key", new EventHandler( OnNewKeyClicked ) );
      AddMenuItem( newItem, "-", null );
      AddMenuItem( newItem, "String", new EventHandler( OnNewStringClicked ) );
      AddMenuItem( newItem, "Binary", new EventHandler( OnNewBinaryClicked ) );
      AddMenuItem( newItem, "DWord", new EventHandler( OnNewDWordClicked ) );
      AddMenuItem( newItem, "Multi-String", new EventHandler( OnNewMultiStringClicked ) );
      AddMenuItem( newItem, "Expandable String", new EventHandler( OnNewExpandStringClicked ) );
      AddMenuItem( TreeContextMenu, "-", null );
      TreeUndoMenuItem = AddMenuItem( TreeContextMenu, "Undo", new EventHandler( OnUndoClicked ) );
      TreeRedoMenuItem = AddMenuItem( TreeContextMenu, "Redo", new EventHandler( OnRedoClicked ) );
      TreeUndoMenuItem.Enabled = UndoEnabled;
      TreeRedoMenuItem.Enabled = RedoEnabled;
      AddMenuItem( TreeContextMenu, "-", null );
      AddMenuItem( TreeContextMenu, "Edit Value", new EventHandler( OnEditListValueClicked ) );
      AddMenuItem( TreeContextMenu, "Delete Value", new EventHandler( OnDeleteValueClicked ) );
      AddMenuItem( TreeContextMenu, "Rename Value", new EventHandler( OnRenameValueClicked ) );
      AddMenuItem( TreeContextMenu, "-", null );
      AddMenuItem( TreeContextMenu, "Cut Value", new EventHandler( OnCutValueClicked ) );
      AddMenuItem( TreeContextMenu, "Copy Value", new EventHandler( OnCopyValueClicked ) );
      TreePasteMenuItem = AddMenuItem( TreeContextMenu, "Paste", new EventHandler( OnPasteClicked ) );
      if ( CopiedValue == null )
        TreePasteMenuItem.Enabled = false;
      AddMenuItem( TreeContextMenu, "-", null );
      AddMenuItem( TreeContextMenu, "Modify Binary Data", new EventHandler( OnModifyBinaryClicked ) );
    }

    /// <summary>
    /// This and the next three builders produce identical Done/Cancel menus. Done runs
    /// OnDoneClicked and Cancel runs OnBackClicked.
    /// </summary>
    private MainMenu BuildDoneCancelMenu()
    {
      MainMenu menu = BuildBaseMenu();
      LeftMenuItem.Text = "Done";
      RightMenuItem.Text = "Cancel";
      return menu;
    }

    private MainMenu BuildEditDoneMenu()
    {
      MainMenu menu = BuildBaseMenu();
      LeftMenuItem.Text = "Done";
      RightMenuItem.Text = "Cancel";
      return menu;
    }

    private MainMenu BuildValueDoneMenu()
    {
      MainMenu menu = BuildBaseMenu();
      LeftMenuItem.Text = "Done";
      RightMenuItem.Text = "Cancel";
      return menu;
    }

    private MainMenu BuildNameDoneMenu()
    {
      MainMenu menu = BuildBaseMenu();
      LeftMenuItem.Text = "Done";
      RightMenuItem.Text = "Cancel";
      return menu;
    }

    /// <summary>
    /// The left item is labelled Find but still runs OnDoneClicked.
    /// </summary>
    private MainMenu BuildFindMenu()
    {
      MainMenu menu = BuildBaseMenu();
      LeftMenuItem.Text = "Find";
      RightMenuItem.Text = "Cancel";
      return menu;
    }

    private MainMenu BuildEditMenu()
    {
      MainMenu menu = BuildBaseMenu();
      LeftMenuItem.Text = "Edit";
      RightMenuItem.Text = "Cancel";
      return menu;
    }

    /// <summary>
    /// The Cancel item in the sub-menu returns to the key view. The right item itself opens the
    /// menu.
    /// </summary>
    private MainMenu BuildStringListMenu()
    {
      MainMenu menu = BuildBaseMenu();
      LeftMenuItem.Text = "Done";
      RightMenuItem.Text = "Menu";
      AddMenuItem( RightMenuItem, "Add String", new EventHandler( OnAddStringClicked ) );
      AddMenuItem( RightMenuItem, "Edit String", new EventHandler( OnEditStringClicked ) );
      AddMenuItem( RightMenuItem, "Delete String", new EventHandler( OnDeleteStringClicked ) );
      AddMenuItem( RightMenuItem, "Move string up", new EventHandler( OnMoveStringUpClicked ) );
      AddMenuItem( RightMenuItem, "Move string down", new EventHandler( OnMoveStringDownClicked ) );
      AddMenuItem( RightMenuItem, "-", null );
      AddMenuItem( RightMenuItem, "Cancel", new EventHandler( OnCancelEditClicked ) );
      return menu;
    }

    private MainMenu BuildStringListGoToMenu()
    {
      MainMenu menu = BuildBaseMenu();
      LeftMenuItem.Text = "Done";
      RightMenuItem.Text = "Menu";
      AddMenuItem( RightMenuItem, "Add String", new EventHandler( OnAddStringClicked ) );
      AddMenuItem( RightMenuItem, "Edit String", new EventHandler( OnEditStringClicked ) );
      AddMenuItem( RightMenuItem, "Delete String", new EventHandler( OnDeleteStringClicked ) );
      AddMenuItem( RightMenuItem, "Move string up", new EventHandler( OnMoveStringUpClicked ) );
      AddMenuItem( RightMenuItem, "Move string down", new EventHandler( OnMoveStringDownClicked ) );
      AddMenuItem( RightMenuItem, "-", null );
      // Same as BuildStringListMenu, plus an item that moves focus to the multi-string name box.
      AddMenuItem( RightMenuItem, "Go to name", new EventHandler( ( sender, e ) => MultiStringNameTextBox.Focus() ) );
      AddMenuItem( RightMenuItem, "-", null );
      AddMenuItem( RightMenuItem, "Cancel", new EventHandler( OnCancelEditClicked ) );
      return menu;
    }
  }
}
