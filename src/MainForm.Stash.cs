/*
 * Routes stash toolbar buttons and menu items to the handler for the stash tab in view, picked by
 * currentStashTab among Stash, Master and Sequence. Each button and its menu entry call the same
 * dispatch method, so both behave alike, and a tab with no case does nothing.
 */
using System;
using System.Collections.Generic;
using BrightIdeasSoftware;
using ZalbeRel.DataModel;
using ZalbeRel.Managers;
using Microsoft.Reporting.WinForms;

namespace ZalbeRel
{
    public partial class MainForm
    {
        private void CreateCueItemFromStash()
        {
            // Creating a cue here and at the end differ only in the flag passed, true here and
            // false in CreateCueItemFromStashEnd; the Sequence tab takes no flag and calls
            // CreateCueItemFromSequence in both.
            switch (currentStashTab)
            {
                case StashTab.Stash:
                    CreateCueItemFromStashItems(true);
                    break;
                case StashTab.Master:
                    CreateCueItemFromMasterStashItems(true);
                    break;
                case StashTab.Sequence:
                    CreateCueItemFromSequence();
                    break;
            }
        }

        private void createCueStashStripButton_Click(object sender, EventArgs e)
        {
            CreateCueItemFromStash();
        }

        private void CreateCueItemFromStashEnd()
        {
            switch (currentStashTab)
            {
                case StashTab.Stash:
                    CreateCueItemFromStashItems(false);
                    break;
                case StashTab.Master:
                    CreateCueItemFromMasterStashItems(false);
                    break;
                case StashTab.Sequence:
                    CreateCueItemFromSequence();
                    break;
            }
        }

        private void createCueStashEndStripButton_Click(object sender, EventArgs e)
        {
            CreateCueItemFromStashEnd();
        }

        private void AddStepFromStash()
        {
            switch (currentStashTab)
            {
                case StashTab.Stash:
                    // The Stash tab passes a new empty list; the Sequence tab does nothing.
                    var stepList = new List<StashItemDataClass>();
                    AddStepFromStashItems(stepList);
                    break;
                case StashTab.Master:
                    AddStepFromMasterStashItems();
                    break;
                case StashTab.Sequence:
                    break;
            }
        }

        private void addStepFromStashStripButton_Click(object sender, EventArgs e)
        {
            AddStepFromStash();
        }

        private void AddStepCueFromStash()
        {
            switch (currentStashTab)
            {
                case StashTab.Stash:
                    // Same pattern as AddStepFromStash: a new empty list for the Stash tab,
                    // nothing for Sequence.
                    var stepList = new List<StashItemDataClass>();
                    AddStepCueItemFromStashItems(stepList);
                    break;
                case StashTab.Master:
                    AddStepCueFromMasterStashItems();
                    break;
                case StashTab.Sequence:
                    break;
            }
        }

        private void addStepCueFromStashStripButton_Click(object sender, EventArgs e)
        {
            AddStepCueFromStash();
        }

        private void ReplaceFireworkWithStash()
        {
            switch (currentStashTab)
            {
                case StashTab.Stash:
                    // Needs at least one selected stash row, since indexing an empty selection
                    // throws; only the first row is used, and as gives null for a row that is not
                    // a StashItemDataClass.
                    var stashRow = stashListView.SelectedObjects[0] as StashItemDataClass;
                    ReplaceCueItemFromStashItem(stashRow);
                    break;
                case StashTab.Master:
                    ReplaceCueItemFromMasterStash();
                    break;
                case StashTab.Sequence:
                    break;
            }
        }

        private void replaceFireworkStripButton_Click(object sender, EventArgs e)
        {
            ReplaceFireworkWithStash();
        }

        /// <summary>
        /// The stash menu items call the stash methods directly, with no checks of their own.
        /// </summary>
        private void newStashMenuItem_Click(object sender, EventArgs e)
        {
            AddStash();
        }

        private void duplicateStashMenuItem_Click(object sender, EventArgs e)
        {
            DuplicateStash();
        }

        private void editStashMenuItem_Click(object sender, EventArgs e)
        {
            EditStash();
        }

        private void deleteStashMenuItem_Click(object sender, EventArgs e)
        {
            DeleteStash();
        }

        private void printStashMenuItem_Click(object sender, EventArgs e)
        {
            PrintStash();
        }

        /// <summary>
        /// The cue menu items share the dispatch methods of the toolbar buttons above.
        /// </summary>
        private void createCueMenuItem_Click(object sender, EventArgs e)
        {
            CreateCueItemFromStash();
        }

        private void createCueAtEndMenuItem_Click(object sender, EventArgs e)
        {
            CreateCueItemFromStashEnd();
        }

        private void addStepFromStashMenuItem_Click(object sender, EventArgs e)
        {
            AddStepFromStash();
        }

        private void addStepCueFromStashMenuItem_Click(object sender, EventArgs e)
        {
            AddStepCueFromStash();
        }

        private void replaceFireworkMenuItem_Click(object sender, EventArgs e)
        {
            ReplaceFireworkWithStash();
        }
    }
}
