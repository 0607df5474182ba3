/*
 * Runs a scripted session against FarmScene and prints the farm's state after each step. On a
 * first run it gives the player enough stars for two upgrades and touches beside, then on, the
 * farm's upgrade button. It then lets frames pass and pushes the play and popup states the way a
 * finished game would, first closing the popup and then taking its upgrade. When the folder
 * already holds a save, it only pushes the farm state and prints it, which shows what was saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: plays the farm screen and its upgrade popup as the engine and the play screen would,
/// printing a line for each step. Takes the save folder, else makes one; a second run with a folder
/// shows the farm saved in it.
/// </summary>
static class Program
{
    static FarmScene scene;

    static void Main(string[] args)
    {
        // With no argument, each run gets a fresh temporary folder, so it is always a first run.
        string folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "farm-" + Guid.NewGuid());
        Directory.CreateDirectory(folder);
        // Checked before anything can write the save into the folder.
        bool firstRun = !File.Exists(Path.Combine(folder, "gamedata.dat"));

        scene = new FarmScene(folder);
        scene.Start();
        if (firstRun)
        {
            // Gives 2 × 100 = 200, enough for two upgrades. It is set before the farm state is
            // pushed and initialized, so the farm sees it.
            GameData.GetInstance().Coins = 2 * Constants.META_UPGRADE_COST;
        }
        scene.manager.PushState<MetaGameState>();
        if (!firstRun)
        {
            Print("the farm from the save in " + folder);
            return;
        }
        Print("the farm, with stars for two upgrades");

        // The point (-2, 4) lies well outside the button's box at (0, -3), so no button is hit.
        scene.Touch(new Vector3(-2, 4));
        Print("a touch beside the upgrade button: nothing changes");

        scene.Touch(scene.farm.buttonUpgrade.transform.position);
        Print("a touch on the upgrade button");
        // Eight waits of 0.2 s, two frames each, with a print after each one.
        for (int i = 0; i < 8; i++)
        {
            scene.Frames(0.2f);
            Print("blink frame " + (i + 1));
        }

        // Stacks the play state and then the popup above the farm, as the end of a game would.
        scene.manager.PushState<PlayState>();
        scene.manager.PushState<NewMetaState>();
        Print("a game ends: the popup shows");
        scene.Touch(scene.popup.buttonClose.transform.position);
        Print("a touch on close, wasClosed " + NewMetaState.wasClosed);
        scene.Frames(0.5f);
        Print("half a second later");

        scene.manager.PushState<NewMetaState>();
        Print("another game ends: the popup again");
        scene.Touch(scene.popup.buttonUpgrade.transform.position);
        Print("a touch on the popup's upgrade button");
        scene.Frames(0.3f);
        Print("after the transition");
        scene.Frames(0.7f);
        Print("0.7 s later");
        scene.Frames(1.6f);
        Print("after the blink");
    }

    /// <summary>
    /// Lists the active upgrade stages and shows the locked label only while the locked button is
    /// active. It also prints the state stack from bottom to top.
    /// </summary>
    static void Print(string step)
    {
        List<string> shown = new List<string>();
        foreach (GameObject farmObject in scene.farmObjects)
        {
            if (farmObject.activeSelf)
            {
                shown.Add(farmObject.name);
            }
        }
        string locked = scene.farm.buttonUpgradeLocked.activeSelf ? ", locked: " + scene.farm.starsTogoLabel.text + " stars to go" : "";
        Console.WriteLine("== " + step + " | stars " + GameData.GetInstance().Coins + ", farm upgrades " + GameData.GetInstance().GetUpgradesCount()
            + ", shown [" + string.Join(" ", shown) + "], upgrade button " + (scene.farm.buttonUpgrade.gameObject.activeSelf ? "on" : "off") + locked
            + ", states [" + string.Join(" ", scene.manager.stack.ConvertAll(s => s.GetType().Name)) + "]");
    }
}
