/*
 * Keeps the equipment and foods a player may use in step with the player level, and runs the
 * online side: saving the gym to the server, visiting venues, raiding a random rival, chat, crews,
 * inbox, battle log and leaderboards. The level check walks each level up to PlayerLevel and sets
 * entries in gameManagerRef's availableEquipments and availableFoodItems, then redraws the store
 * buttons from them. Each server call builds a URL with the API key and finishes in a coroutine
 * that parses the MiniJSON reply. A raid swaps the rival's saved values into gameManagerRef by
 * reflection and restores the raider's own on the way back.
 */
using System;
using System.Collections;
using System.Collections.Generic;



using SaveStructure;



using System.Linq;

using UnityEngine;

public partial class _GameSaveLoad: MonoBehaviour
{
    /// <summary>
    /// Rebuilds equipment and food availability from PlayerLevel and the placed items, then redraws
    /// the store. The fridge button is settled first, apart from the level walk. A PlayerLevel of 0
    /// or below skips the walk, but the fridge button, the store redraw and the purchased counts
    /// still run.
    /// </summary>
    void checkEquipmentsForPlayerLevel()
    {
        print("method called -------------------------------------------" + gameManagerRef.PlayerLevel + "  count is " + currentEquipments.Count);
        // The fridge use button shows only while no Fridge is in currentEquipments, and hides once
        // one is placed.
        if (!currentEquipments.Contains("Fridge"))
        {
            print("Setting fridge button as true 2");
            fridgeUseButton.gameObject.SetActive(true);
        }
        else
        {
            fridgeUseButton.gameObject.SetActive(false);
        }
        //for new user
        for (int level = 1; level <= gameManagerRef.PlayerLevel; level++)
        {
            // The switch runs once per level from 1 up to PlayerLevel, in order, so a level-5
            // player passes cases 1 to 5. Levels 10, 12 and above 13 fall to default and add
            // nothing of their own. A level-12 player gets case 11's Squats but never reaches case
            // 13's BenchPress and PunchBag.
            switch (level)
            {
                // Each equipment block below follows one rule. If the item is placed (in
                // currentEquipments), its entry becomes Used and is added if missing. If it is not
                // placed, it is added as Available when missing, and Used turns back to Available.
                // Any other state, Locked included, is left as it is.
                case 1:
                    if (!currentEquipments.Contains("Cycle"))
                    {
                        if (gameManagerRef.availableEquipments.ContainsKey("Cycle"))
                        {
                            string state = (string)gameManagerRef.availableEquipments["Cycle"];
                            if (state.CompareTo("Used") == 0)
                            {
                                gameManagerRef.availableEquipments["Cycle"] = "Available";
                            }
                        } else {
                            gameManagerRef.availableEquipments.Add ("Cycle", "Available");
                        }
                    } else {
                        if (!gameManagerRef.availableEquipments.ContainsKey ("Cycle")) {
                            gameManagerRef.availableEquipments.Add ("Cycle", "Used");
                        } else {
                            gameManagerRef.availableEquipments ["Cycle"] = "Used";
                        }
                    }

                    // Same rule for Chinups; the prints only trace which branch ran.
                    if (!currentEquipments.Contains("Chinups"))
                    {
                        print("Chinups nt available");
                        if(gameManagerRef.availableEquipments.ContainsKey("Chinups")){
                            print("available in list");
                            string state = (string)gameManagerRef.availableEquipments["Chinups"];
                            if (state.CompareTo("Used") == 0)
                            {
                                print("Making available");
                                gameManagerRef.availableEquipments["Chinups"] = "Available";
                            }
                        } else {
                            gameManagerRef.availableEquipments.Add ("Chinups", "Available");
                        }
                    } else {
                        if (!gameManagerRef.availableEquipments.ContainsKey ("Chinups")) {
                            gameManagerRef.availableEquipments.Add ("Chinups", "Used");
                        } else {
                            gameManagerRef.availableEquipments ["Chinups"] = "Used";
                        }
                    }

                    // The placed item is looked up as YogaMat, but its entry in
                    // availableEquipments is Situps. AddItemToCurrentList and
                    // removeItemFromCurrentList store Situps as YogaMat, so the two names meet
                    // here.
                    if (!currentEquipments.Contains("YogaMat"))
                    {
                        if(gameManagerRef.availableEquipments.ContainsKey("Situps")){
                            string state = (string)gameManagerRef.availableEquipments["Situps"];
                            if (state.CompareTo("Used") == 0)
                            {
                                gameManagerRef.availableEquipments["Situps"] = "Available";
                            }
                        } else {
                            gameManagerRef.availableEquipments.Add ("Situps", "Available");
                        }
                    } else {
                        if (!gameManagerRef.availableEquipments.ContainsKey ("Situps")) {
                            gameManagerRef.availableEquipments.Add ("Situps", "Used");
                        } else {
                            gameManagerRef.availableEquipments ["Situps"] = "Used";
                        }
                    }

                    // This runs only when the player is exactly level 1. Later equipment that
                    // already has an entry is set Locked, and later foods already present are
                    // removed. Items with no entry stay absent. The later cases repeat this with
                    // shorter lists.
                    if (gameManagerRef.PlayerLevel == 1)
                    {
                        if(gameManagerRef.availableEquipments.ContainsKey("Dumbell")){
                            gameManagerRef.availableEquipments["Dumbell"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("Threadmill")){
                            gameManagerRef.availableEquipments["Threadmill"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("ShoulderPress")){
                            gameManagerRef.availableEquipments["ShoulderPress"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("LegPress")){
                            gameManagerRef.availableEquipments["LegPress"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("Squats")){
                            gameManagerRef.availableEquipments["Squats"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("BenchPress")){
                            gameManagerRef.availableEquipments["BenchPress"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("PunchBag")){
                            gameManagerRef.availableEquipments["PunchBag"] = "Locked";
                        }
                        // Foods are removed rather than locked, because activateFoodItem decides a
                        // food's button only by whether its key is present.
                        if(gameManagerRef.availableFoodItems.ContainsKey("EnergyDrink")){
                            gameManagerRef.availableFoodItems.Remove("EnergyDrink");
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("ProteinShake")){
                            gameManagerRef.availableFoodItems.Remove("ProteinShake");
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("Broccoli")){
                            gameManagerRef.availableFoodItems.Remove("Broccoli");
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("FatBurnerPills")){
                            gameManagerRef.availableFoodItems.Remove("FatBurnerPills");
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("MuscleBoosterPills")){
                            gameManagerRef.availableFoodItems.Remove("MuscleBoosterPills");
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("Steak")){
                            gameManagerRef.availableFoodItems.Remove("Steak");
                        }
                    }
                    // Starter foods go in only when absent, so a count already stored is kept.
                    // Water starts as "0", and the others start as their gameManagerRef count
                    // turned into a string; for example, bananaCount 3 gives "3".
                    if(!gameManagerRef.availableFoodItems.ContainsKey("Water"))
                        gameManagerRef.availableFoodItems.Add("Water","0");
                    //for new user
                    if(!gameManagerRef.availableFoodItems.ContainsKey("Banana"))
                        gameManagerRef.availableFoodItems.Add("Banana","" + gameManagerRef.bananaCount);
                    if(!gameManagerRef.availableFoodItems.ContainsKey("Burger"))
                        gameManagerRef.availableFoodItems.Add("Burger","" + gameManagerRef.burgerCount);
                    if(!gameManagerRef.availableFoodItems.ContainsKey("Pizza"))
                        gameManagerRef.availableFoodItems.Add("Pizza","" + gameManagerRef.pizzaCount);
                    if(!gameManagerRef.availableFoodItems.ContainsKey("Chicken"))
                        gameManagerRef.availableFoodItems.Add("Chicken","" + gameManagerRef.chickenCount);

                    //for new user

                    break;
                // The placed object is DumbellRack, while the availability key is Dumbell; the add
                // and remove helpers map one name to the other.
                case 2:
                    if (!currentEquipments.Contains("DumbellRack"))
                    {
                        print("currentEquipments don't have dumbell");
                        if(gameManagerRef.availableEquipments.ContainsKey("Dumbell")){
                            string state = (string)gameManagerRef.availableEquipments["Dumbell"];
                            if (state.CompareTo("Used") == 0)
                            {
                                gameManagerRef.availableEquipments["Dumbell"] = "Available";
                            }
                        } else {
                            print("gameManagerRef.availableEquipments adding");
                            gameManagerRef.availableEquipments.Add ("Dumbell", "Available");
                        }
                    } else {
                        if (!gameManagerRef.availableEquipments.ContainsKey ("Dumbell")) {
                            gameManagerRef.availableEquipments.Add ("Dumbell", "Used");
                        } else {
                            gameManagerRef.availableEquipments ["Dumbell"] = "Used";
                        }
                    }
                    // Level 2's lock list is level 1's without Dumbell and EnergyDrink, the two
                    // things level 2 brings.
                    if (gameManagerRef.PlayerLevel == 2)
                    {
                        if(gameManagerRef.availableEquipments.ContainsKey("Threadmill")){
                            gameManagerRef.availableEquipments["Threadmill"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("ShoulderPress")){
                            gameManagerRef.availableEquipments["ShoulderPress"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("LegPress")){
                            gameManagerRef.availableEquipments["LegPress"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("Squats")){
                            gameManagerRef.availableEquipments["Squats"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("BenchPress")){
                            gameManagerRef.availableEquipments["BenchPress"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("PunchBag")){
                            gameManagerRef.availableEquipments["PunchBag"] = "Locked";
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("ProteinShake")){
                            gameManagerRef.availableFoodItems.Remove("ProteinShake");
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("Broccoli")){
                            gameManagerRef.availableFoodItems.Remove("Broccoli");
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("FatBurnerPills")){
                            gameManagerRef.availableFoodItems.Remove("FatBurnerPills");
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("MuscleBoosterPills")){
                            gameManagerRef.availableFoodItems.Remove("MuscleBoosterPills");
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("Steak")){
                            gameManagerRef.availableFoodItems.Remove("Steak");
                        }
                    }
                    //for new user
                    if(!gameManagerRef.availableFoodItems.ContainsKey("EnergyDrink"))
                        gameManagerRef.availableFoodItems.Add("EnergyDrink",""+gameManagerRef.energyDrinkCount);
                    //for new user
                    break;
                // Level 3 brings Threadmill under the same placed / not placed rule.
                case 3:
                    if (!currentEquipments.Contains("Threadmill"))
                    {
                        if (gameManagerRef.availableEquipments.ContainsKey ("Threadmill")) {
                            string state = (string)gameManagerRef.availableEquipments ["Threadmill"];
                            if (state.CompareTo ("Used") == 0) {
                                gameManagerRef.availableEquipments ["Threadmill"] = "Available";
                            }
                        } else {
                            gameManagerRef.availableEquipments.Add ("Threadmill", "Available");
                        }
                    } else {
                        if (!gameManagerRef.availableEquipments.ContainsKey ("Threadmill")) {
                            gameManagerRef.availableEquipments.Add ("Threadmill", "Used");
                        } else {
                            gameManagerRef.availableEquipments ["Threadmill"] = "Used";
                        }
                    }
                    // ProteinShake and Steak are not in this list because case 3 adds them just
                    // below, outside the level test.
                    if (gameManagerRef.PlayerLevel == 3)
                    {
                        if(gameManagerRef.availableEquipments.ContainsKey("ShoulderPress")){
                            gameManagerRef.availableEquipments["ShoulderPress"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("LegPress")){
                            gameManagerRef.availableEquipments["LegPress"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("Squats")){
                            gameManagerRef.availableEquipments["Squats"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("BenchPress")){
                            gameManagerRef.availableEquipments["BenchPress"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("PunchBag")){
                            gameManagerRef.availableEquipments["PunchBag"] = "Locked";
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("Broccoli")){
                            gameManagerRef.availableFoodItems.Remove("Broccoli");
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("FatBurnerPills")){
                            gameManagerRef.availableFoodItems.Remove("FatBurnerPills");
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("MuscleBoosterPills")){
                            gameManagerRef.availableFoodItems.Remove("MuscleBoosterPills");
                        }
                    }
                    //for new user
                    if(!gameManagerRef.availableFoodItems.ContainsKey("ProteinShake"))
                        gameManagerRef.availableFoodItems.Add("ProteinShake",""+gameManagerRef.proteinShakeCount);
                    // Like the other starters, Steak goes in only when absent, starting from
                    // steakCount as a string.
                    if(!gameManagerRef.availableFoodItems.ContainsKey("Steak"))
                        gameManagerRef.availableFoodItems.Add("Steak",""+gameManagerRef.steakCount);
                    //for new user
                    break;
                // Level 4 brings only Broccoli, added whenever it is absent. The removal below
                // applies to level-4 players alone.
                case 4:
                    if(!gameManagerRef.availableFoodItems.ContainsKey("Broccoli"))
                        gameManagerRef.availableFoodItems.Add("Broccoli",""+gameManagerRef.broccoliCount);
                    // A level-4 player loses any pill foods already present, since those belong to
                    // levels 7 and 9.
                    if (gameManagerRef.PlayerLevel == 4)
                    {
                        if(gameManagerRef.availableFoodItems.ContainsKey("FatBurnerPills")){
                            gameManagerRef.availableFoodItems.Remove("FatBurnerPills");
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("MuscleBoosterPills")){
                            gameManagerRef.availableFoodItems.Remove("MuscleBoosterPills");
                        }
                    }

                    break;
                // Level 5 brings ShoulderPress under the same placed / not placed rule.
                case 5:
                    if (!currentEquipments.Contains("ShoulderPress"))
                    {
                        if (gameManagerRef.availableEquipments.ContainsKey ("ShoulderPress")) {
                            string state = (string)gameManagerRef.availableEquipments ["ShoulderPress"];
                            if (state.CompareTo ("Used") == 0) {
                                gameManagerRef.availableEquipments ["ShoulderPress"] = "Available";
                            }
                        } else {
                            gameManagerRef.availableEquipments.Add ("ShoulderPress", "Available");
                        }
                    } else {
                        if (!gameManagerRef.availableEquipments.ContainsKey ("ShoulderPress")) {
                            gameManagerRef.availableEquipments.Add ("ShoulderPress", "Used");
                        } else {
                            gameManagerRef.availableEquipments ["ShoulderPress"] = "Used";
                        }
                    }

                    // For a level-5 player, LegPress, Squats, BenchPress and PunchBag entries are
                    // set Locked and both pill foods are removed.
                    if (gameManagerRef.PlayerLevel == 5)
                    {
                        if(gameManagerRef.availableEquipments.ContainsKey("LegPress")){
                            gameManagerRef.availableEquipments["LegPress"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("Squats")){
                            gameManagerRef.availableEquipments["Squats"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("BenchPress")){
                            gameManagerRef.availableEquipments["BenchPress"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("PunchBag")){
                            gameManagerRef.availableEquipments["PunchBag"] = "Locked";
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("FatBurnerPills")){
                            gameManagerRef.availableFoodItems.Remove("FatBurnerPills");
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("MuscleBoosterPills")){
                            gameManagerRef.availableFoodItems.Remove("MuscleBoosterPills");
                        }
                    }
                    break;
                // Level 6 brings nothing. For a level-6 player it locks Squats, BenchPress and
                // PunchBag and removes MuscleBoosterPills.
                case 6:
                    if (gameManagerRef.PlayerLevel == 6)
                    {
                        if(gameManagerRef.availableEquipments.ContainsKey("Squats")){
                            gameManagerRef.availableEquipments["Squats"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("BenchPress")){
                            gameManagerRef.availableEquipments["BenchPress"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("PunchBag")){
                            gameManagerRef.availableEquipments["PunchBag"] = "Locked";
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("MuscleBoosterPills")){
                            gameManagerRef.availableFoodItems.Remove("MuscleBoosterPills");
                        }
                    }
                    break;
                // FatBurnerPills arrives at level 7, added when absent for level 7 and every
                // higher player that reaches this case.
                case 7:
                    if(!gameManagerRef.availableFoodItems.ContainsKey("FatBurnerPills"))
                        gameManagerRef.availableFoodItems.Add("FatBurnerPills",""+gameManagerRef.fatBurnerPillCount);
                    if (gameManagerRef.PlayerLevel == 7)
                    {
                        if(gameManagerRef.availableEquipments.ContainsKey("Squats")){
                            gameManagerRef.availableEquipments["Squats"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("BenchPress")){
                            gameManagerRef.availableEquipments["BenchPress"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("PunchBag")){
                            gameManagerRef.availableEquipments["PunchBag"] = "Locked";
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("MuscleBoosterPills")){
                            gameManagerRef.availableFoodItems.Remove("MuscleBoosterPills");
                        }
                    }
                    break;
                // Level 8 brings nothing and has the same lock list as level 7.
                case 8:
                    if (gameManagerRef.PlayerLevel == 8)
                    {
                        if(gameManagerRef.availableEquipments.ContainsKey("Squats")){
                            gameManagerRef.availableEquipments["Squats"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("BenchPress")){
                            gameManagerRef.availableEquipments["BenchPress"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("PunchBag")){
                            gameManagerRef.availableEquipments["PunchBag"] = "Locked";
                        }
                        if(gameManagerRef.availableFoodItems.ContainsKey("MuscleBoosterPills")){
                            gameManagerRef.availableFoodItems.Remove("MuscleBoosterPills");
                        }
                    }
                    break;

                // Level 9 brings LegPress under the same placed / not placed rule.
                case 9:
                    if (!currentEquipments.Contains("LegPress"))
                    {
                        if (gameManagerRef.availableEquipments.ContainsKey ("LegPress")) {
                            string state = (string)gameManagerRef.availableEquipments ["LegPress"];
                            if (state.CompareTo ("Used") == 0) {
                                gameManagerRef.availableEquipments ["LegPress"] = "Available";
                            }
                        } else {
                            gameManagerRef.availableEquipments.Add ("LegPress", "Available");
                        }
                    } else {
                        if (!gameManagerRef.availableEquipments.ContainsKey ("LegPress")) {
                            gameManagerRef.availableEquipments.Add ("LegPress", "Used");
                        } else {
                            gameManagerRef.availableEquipments ["LegPress"] = "Used";
                        }
                    }
                    if (gameManagerRef.PlayerLevel == 9)
                    {
                        if(gameManagerRef.availableEquipments.ContainsKey("Squats")){
                            gameManagerRef.availableEquipments["Squats"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("BenchPress")){
                            gameManagerRef.availableEquipments["BenchPress"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("PunchBag")){
                            gameManagerRef.availableEquipments["PunchBag"] = "Locked";
                        }
                    }
                    // This sits after the lock block and outside the PlayerLevel test, so
                    // MuscleBoosterPills is added for level 9 and any higher player that passes
                    // here.
                    if(!gameManagerRef.availableFoodItems.ContainsKey("MuscleBoosterPills"))
                        gameManagerRef.availableFoodItems.Add("MuscleBoosterPills",""+gameManagerRef.muscleBoosterPillCount);


                    break;
                // Level 11 brings Squats. A level-11 player has BenchPress and PunchBag set
                // Locked.
                case 11:
                    if (!currentEquipments.Contains("Squats"))
                    {
                        if (gameManagerRef.availableEquipments.ContainsKey ("Squats")) {
                            string state = (string)gameManagerRef.availableEquipments ["Squats"];
                            if (state.CompareTo ("Used") == 0) {
                                gameManagerRef.availableEquipments ["Squats"] = "Available";
                            }
                        } else {
                            gameManagerRef.availableEquipments.Add ("Squats", "Available");
                        }
                    } else {
                        if (!gameManagerRef.availableEquipments.ContainsKey ("Squats")) {
                            gameManagerRef.availableEquipments.Add ("Squats", "Used");
                        } else {
                            gameManagerRef.availableEquipments ["Squats"] = "Used";
                        }
                    }
                    if (gameManagerRef.PlayerLevel == 11)
                    {
                        if(gameManagerRef.availableEquipments.ContainsKey("BenchPress")){
                            gameManagerRef.availableEquipments["BenchPress"] = "Locked";
                        }
                        if(gameManagerRef.availableEquipments.ContainsKey("PunchBag")){
                            gameManagerRef.availableEquipments["PunchBag"] = "Locked";
                        }
                    }

                    break;
                // This is the last case. BenchPress and PunchBag both follow the placed / not
                // placed rule, with no lock list because no later case exists.
                case 13:
                    if (!currentEquipments.Contains("BenchPress"))
                    {
                        if (gameManagerRef.availableEquipments.ContainsKey ("BenchPress")) {
                            string state = (string)gameManagerRef.availableEquipments ["BenchPress"];
                            if (state.CompareTo ("Used") == 0) {
                                gameManagerRef.availableEquipments ["BenchPress"] = "Available";
                            }
                        } else {
                            gameManagerRef.availableEquipments.Add ("BenchPress", "Available");
                        }
                    } else {
                        if (!gameManagerRef.availableEquipments.ContainsKey ("BenchPress")) {
                            gameManagerRef.availableEquipments.Add ("BenchPress", "Used");
                        } else {
                            gameManagerRef.availableEquipments ["BenchPress"] = "Used";
                        }
                    }
                    if (!currentEquipments.Contains("PunchBag"))
                    {
                        if (gameManagerRef.availableEquipments.ContainsKey("PunchBag"))
                        {
                            string state = (string)gameManagerRef.availableEquipments["PunchBag"];
                            if (state.CompareTo("Used") == 0)
                            {
                                gameManagerRef.availableEquipments["PunchBag"] = "Available";
                            }
                        }
                        else
                        {
                            gameManagerRef.availableEquipments.Add("PunchBag", "Available");
                        }
                    }	else
                    {
                        if (!gameManagerRef.availableEquipments.ContainsKey ("PunchBag")) {
                            gameManagerRef.availableEquipments.Add ("PunchBag", "Used");
                        } else {
                            gameManagerRef.availableEquipments ["PunchBag"] = "Used";
                        }
                    }
                    break;
                default:
                    break;

            }
        }

        print ("Assigning from here 3");
        // The store is redrawn only after the walk, so the equipment buttons show the final states
        // the cases left.
        assignStateOfEquipmentsInitiallyOnStore ();
        activateFoodItem ();

        /// *********************************** Assigning purchased Items

        if (gameManagerRef.energyDrinkCount>0) {
            // The level cases above may already hold these keys, so each is set, not added. Only
            // positive counts are set, and they are stored as numbers, not strings.
            gameManagerRef.availableFoodItems["EnergyDrink"] = gameManagerRef.energyDrinkCount;
        }
        if (gameManagerRef.proteinShakeCount>0) {
            gameManagerRef.availableFoodItems["ProteinShake"] = gameManagerRef.proteinShakeCount;
        }
        if (gameManagerRef.steakCount>0) {
            gameManagerRef.availableFoodItems["Steak"] = gameManagerRef.steakCount;
        }
        if (gameManagerRef.broccoliCount>0) {
            gameManagerRef.availableFoodItems["Broccoli"] = gameManagerRef.broccoliCount;
        }
        if (gameManagerRef.muscleBoosterPillCount>0) {
            gameManagerRef.availableFoodItems["MuscleBoosterPills"] = gameManagerRef.muscleBoosterPillCount;
        }
        if (gameManagerRef.fatBurnerPillCount>0) {
            gameManagerRef.availableFoodItems["FatBurnerPills"] = gameManagerRef.fatBurnerPillCount;
        }

    }

    /// <summary>
    /// Keeps currentEquipments in placed-object names without duplicates: Situps is stored as
    /// YogaMat and Dumbell as DumbellRack, the names the level check looks up. For example, calling
    /// it twice with "Dumbell" leaves one DumbellRack entry.
    /// </summary>
    void AddItemToCurrentList(string name)
    {
        if (name.CompareTo ("Situps") == 0) {
            name = "YogaMat";
        }
        if (name.CompareTo ("Dumbell") == 0) {
            name = "DumbellRack";
        }
        // The Contains check makes a repeated add do nothing.
        if (!currentEquipments.Contains(name))
        {
            currentEquipments.Add(name);
        }
    }

    /// <summary>
    /// Applies the same name mapping as AddItemToCurrentList, so a removal of Situps takes out
    /// YogaMat and one of Dumbell takes out DumbellRack.
    /// </summary>
    void removeItemFromCurrentList(string name)
    {
        if (name.CompareTo ("Situps") == 0) {
            name = "YogaMat";
        }
        if (name.CompareTo ("Dumbell") == 0) {
            name = "DumbellRack";
        }
        currentEquipments.Remove(name);
    }



    /// <summary>
    /// Fills achievementMainDict from the AchievementDetails JSON, one entry per achievement. Each
    /// listed field is copied, Images is copied into a fresh list, and isAchieved starts at "0".
    /// </summary>
    void createDefaultAchievementForOldUsers(){
        // The asset is read from Resources at GameDetails/AchievementDetails, and its text must be
        // a JSON array.
        TextAsset achievementsAsset = (TextAsset) Resources.Load("GameDetails/AchievementDetails", typeof(TextAsset));
        // Every field is cast with (string), so each must be a JSON string in the asset. Images
        // must be a list.
        IList responseList = (IList)MiniJSON.Json.Deserialize(achievementsAsset.text);
        foreach (IDictionary achievement in responseList)
        {
            Dictionary<string,object> achievementSub = new Dictionary<string, object>();
            achievementSub.Add("AchievementName",(string)achievement["AchievementName"]);
            achievementSub.Add("Banana",(string)achievement["Banana"]);
            achievementSub.Add("BoxingGymVisit",(string)achievement["BoxingGymVisit"]);
            achievementSub.Add("Broccoli",(string)achievement["Broccoli"]);
            achievementSub.Add("Burger",(string)achievement["Burger"]);
            achievementSub.Add("Chicken",(string)achievement["Chicken"]);
            achievementSub.Add("Coin",(string)achievement["Coin"]);
            achievementSub.Add("FatBurner",(string)achievement["FatBurner"]);
            achievementSub.Add("MuscleBooster",(string)achievement["MuscleBooster"]);
            achievementSub.Add("Pizza",(string)achievement["Pizza"]);
            achievementSub.Add("Protein",(string)achievement["Protein"]);
            achievementSub.Add("Steak",(string)achievement["Steak"]);
            achievementSub.Add("SwimmingGymVisit",(string)achievement["SwimmingGymVisit"]);
            achievementSub.Add("Xp",(string)achievement["Xp"]);
            // The images go into a new List<object>, so the entry does not share the parsed list.
            IList responseImages = (IList)achievement ["Images"];
            List<object> imagesSub = new List<object> ();
            foreach (object image in responseImages) {
                imagesSub.Add(image);
            }
            achievementSub.Add("Images",imagesSub);
            //20-03-2015
            achievementSub.Add("isAchieved","0");
            // The entry is keyed by AchievementName, which is how unlockAchievement and
            // getAchievementData reach it. A name already present makes Add throw and stops the
            // build part way.
            achievementMainDict.Add((string)achievement["AchievementName"],achievementSub);
        }
    }

    /// <summary>
    /// StopCoroutine by name stops only coroutines started by that name, as saveDataToServer does.
    /// A stopped upload never updates userDetailsString and never starts the rival request at its
    /// end.
    /// </summary>
    public void stopSaveDataToServer(){
        StopCoroutine("CallSaveDataToServer");
    }

    //26-02-2015
    public void addCoinData(int count){
        // A negative count lowers the balance. The new total is written to PlayerPrefs key
        // PlayerLocalCoins on every call.
        gameManagerRef.PlayerCoins += count;
        PlayerPrefs.SetInt("PlayerLocalCoins", gameManagerRef.PlayerCoins);
    }

    /// <summary>
    /// Only stores the reference; nothing is shown or hidden here.
    /// </summary>
    void setCurrentLoginScreenObject(GameObject loginScreen){
        currentLoginScreen = loginScreen;
    }

    /// <summary>
    /// Sets purchase mode to 1 on iOS players only; on any other platform the call does nothing.
    /// </summary>
    void setInPurchaseMode(){
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            setIsInPurchaseMode(1);
        }
    }

    //25-03-2015
    // Every equipment button shows its item's state; an item the level has not unlocked yet
    // (no key) shows locked.
    void assignStateOfEquipmentsInitiallyOnStore(){
        // Button ids are 301 plus the index in equipmentKeys, so index 0 drives button 301 and
        // index 4 drives button 305. The key order must match the button ids.
        for(int i = 0; i < equipmentKeys.Length; i++){
            if(gameManagerRef.availableEquipments.ContainsKey(equipmentKeys[i])){
                callBuyButtonInEquipmentToChangeState(equipmentKeys[i]);
            }else{
                changeStateOfStoreButton("EquipScrollableArea", 301 + i, "Locked");
            }
        }
    }
    // A food is for sale once its key is in availableFoodItems; the buy stays offered after each
    // purchase, so only Buy and BuyLock change.
    void activateFoodItem(){
        // Food buttons are 201 plus the index in foodKeys, so foodKeys[2] drives button 203.
        // Unlock or Lock follows key presence only, so a Water entry of "0" still shows as Unlock.
        for(int i = 0; i < foodKeys.Length; i++){
            changeStateOfStoreButton("FoodScrollableArea", 201 + i, gameManagerRef.availableFoodItems.ContainsKey(foodKeys[i]) ? "Unlock" : "Lock");
        }
    }
    // The snapshot is taken at once, since callers switch gyms right after; the upload follows.
    public void saveDataToServer(string data){
        // A raid from a venue leaves the venue first: the own gym is saved, and comes back after the
        // raid, as from home.
        if (gameManagerRef.isVisitingOthersGym && gameManagerRef.isVisitingWorldGym)
            returnToOwnGymMethod();
        // The snapshot is stored in currentUserConfig before the upload starts, so later changes
        // to the gym do not alter what is sent.
        currentUserConfig = createSnapshot();
        // Restarting by name drops any earlier upload still waiting, so only the latest snapshot
        // goes out.
        StopCoroutine("CallSaveDataToServer");
        StartCoroutine("CallSaveDataToServer", currentUserConfig);
    }
    IEnumerator CallSaveDataToServer(string snapshot){
        string url = gameManagerRef.baseURL + "savedata?APIKey=" + gameManagerRef.APIKey + "&data=" + WWW.EscapeURL(snapshot);
        WWW www = new WWW(url);
        yield return www;
        // userDetailsString changes only on success, so it stays the last snapshot the server
        // accepted. A failure is printed and not retried. The rival request after this is skipped
        // while isGetRandomUserCalled shows one already waiting.
        if (www.error == null) {
            gameManagerRef.userDetailsString = snapshot;
            print ("saved to server");
        } else {
            print ("save failed: " + www.error);
        }
        // EnterBattle saves with the visiting state on: the raid starts once the own gym is saved.
        if (gameManagerRef.isVisitingOthersGym && !isGetRandomUserCalled)
            getRandomUser();
    }
    // An achievement the list holds and the player lacks becomes achieved, once, and a banner
    // slides in with its name; an unknown or already achieved name does nothing.
    void unlockAchievement(string achievementName){
        if(achievementMainDict.ContainsKey(achievementName)){
            IDictionary achievement = (IDictionary)achievementMainDict[achievementName];
            // isAchieved is compared as the string "0", the value
            // createDefaultAchievementForOldUsers writes.
            if(((string)achievement["isAchieved"]).CompareTo("0") == 0){
                achievement["isAchieved"] = "1";
                // The banner prefab is loaded from Resources on each unlock and gets the name by
                // SendMessage. By default, SendMessage logs an error if nothing on the banner has
                // setAchievementName.
                GameObject banner = (GameObject)Instantiate(Resources.Load("Models/Prefabs/AchievementBanner"));
                banner.SendMessage("setAchievementName", achievementName);
            }
        }
    }
    // How far each row of the achievements page stands below the one before.
    const float achievementRowSpacing = 100;
    // The achievements page: a row per achievement in the row layout that fits its images (two or
    // fewer, three, four or more), with its name and, once achieved, its "Achieved" mark shown.
    public void getAchievementData(){
        listArea = AchievementsScrollableArea;
        // listArea, yPosition and layout are shared fields that the other list builders reuse.
        // Rows start at 0 and step down by achievementRowSpacing, so the third row sits at -200.
        yPosition = 0;
        foreach(KeyValuePair<string,object> entry in achievementMainDict){
            IDictionary achievement = (IDictionary)entry.Value;
            // Zero images also takes the two-image layout.
            int imageCount = ((IList)achievement["Images"]).Count;
            if(imageCount <= 2){
                layout = (tk2dUILayout)Instantiate(achievementsprfb2);
            }else if(imageCount == 3){
                layout = (tk2dUILayout)Instantiate(achievementsprfb3);
            }else{
                layout = (tk2dUILayout)Instantiate(achievementsprfb4);
            }
            layout.transform.parent = listArea.transform;
            layout.transform.localPosition = new Vector3(0, yPosition, 0);
            // The name goes into the row's first tk2dTextMesh as GetComponentsInChildren returns
            // them, so the prefab's name text must come first.
            layout.GetComponentsInChildren<tk2dTextMesh>()[0].text = (string)achievement["AchievementName"];
            if(((string)achievement["isAchieved"]).CompareTo("1") == 0){
                // The mark is shown or hidden by scale, not by SetActive. FindChild looks among
                // the row's children by name, and a prefab without Achieved makes this line throw.
                layout.transform.FindChild("Achieved").localScale = Vector3.one;
            }else{
                layout.transform.FindChild("Achieved").localScale = Vector3.zero;
            }
            // Each row is recorded in destroyArraylist. Rows from an earlier call stay until
            // Reloadallscrolls removes them.
            yPosition -= achievementRowSpacing;
            destroyArraylist.Add(layout.gameObject);
        }
        // The scroll goes back to the top without raising scroll events.
        listArea.SetScrollPercentWithoutEvent(0f);
    }
    // The rows of every list go; the next list starts again at the top.
    public void Reloadallscrolls(){
        foreach(GameObject row in destroyArraylist){
            Destroy(row);
        }
        // The list is cleared after the loop because it cannot change while foreach walks it.
        // Destroy itself takes effect at the end of the frame.
        destroyArraylist.Clear();
        yPosition = 0;
    }
    // The settings panel's info button: the screen with more about the game, which the player's
    // closeInfoScreen puts away when another page opens.
    void showInfoScreen(){
        infoScreen.SetActive(true);
        // Tutorial step 13 waits on this screen. Opening it moves to step 14 and flags the next
        // step to load; at any other step the tutorial is untouched.
        if(gameManagerRef.isInTutorialMode && gameManagerRef.tutorialStep == 13){
            gameManagerRef.tutorialStep++;
            gameManagerRef.loadNextStep = true;
        }
    }
    // What a venue puts away of the own gym: the placed equipment, decorations, bed, pool and
    // fridge, by the tags the code gives them.
    static readonly string[] ownGymTags = {
        "Dumbell", "BenchPress", "Squats", "Situps", "ShoulderPress", "LegPress", "Chinups", "Cycle",
        "Threadmill", "PunchBag", "Bed", "WaterPool", "DecoItem", "Fridge"
    };
    /// <summary>
    /// Holds the objects loadGymType hid. FindGameObjectsWithTag does not return inactive objects,
    /// so this list is the way back to them.
    /// </summary>
    List<GameObject> ownGymObjects = new List<GameObject>();
    /// <summary>
    /// The own gym's floor material, saved on leaving for a venue and put back by
    /// returnToOwnGymMethod.
    /// </summary>
    Material ownGymBaseMaterial;
    // A venue (1 World Gym, 2 Boxing Gym, 3 Swimming Pool) is the gym's floor in that venue's
    // material. Leaving the own gym puts its objects away and keeps its floor and camera view for
    // the way back; moving on from one venue to another only changes the floor.
    public void loadGymType(int type){
        // Only the first step away from the own gym records the camera, floor and objects. Going
        // from venue to venue keeps that record; otherwise a venue's floor and an empty object
        // list would replace it.
        if(!gameManagerRef.isVisitingWorldGym){
            cameraPosition = Camera.main.transform.position;
            cameraRotation = Camera.main.transform.rotation;
            ownGymBaseMaterial = GymBase.renderer.material;
            // Cleared before filling, so the list holds only this trip's hidden objects.
            ownGymObjects.Clear();
            foreach(string tag in ownGymTags){
                foreach(GameObject item in GameObject.FindGameObjectsWithTag(tag)){
                    ownGymObjects.Add(item);
                    item.SetActive(false);
                }
            }
        }
        // The flag is set after the check, so the record above is taken once per trip.
        gameManagerRef.isVisitingWorldGym = true;
        // type counts from 1, so type 2 uses gymBaseMaterials[1]. A type of 0, or one past the
        // array's length, throws.
        GymBase.renderer.material = gymBaseMaterials[type - 1];
        backFromWorldGymSprite.transform.localScale = Vector3.one;
        _code.CloseWorldBgPage();
    }
    // The way back to the own gym, from a venue (backFromWorldGymSprite) or from a rival's gym.
    public void returnToOwnGymMethod(){
        // The two branches key on isVisitingWorldGym, so a venue visit and a rival visit each undo
        // only what they set up.
        if(gameManagerRef.isVisitingWorldGym){
            // From a venue: the own gym as it was left.
            GymBase.renderer.material = ownGymBaseMaterial;
            foreach(GameObject item in ownGymObjects){
                item.SetActive(true);
            }
            // The list is emptied, so the next venue trip records afresh.
            ownGymObjects.Clear();
            Camera.main.transform.position = cameraPosition;
            Camera.main.transform.rotation = cameraRotation;
            backFromWorldGymSprite.transform.localScale = Vector3.zero;
            gameManagerRef.isVisitingWorldGym = false;
        }else{
            // From a rival's gym: its equipment and decorations go and the own come back as they were, with the raid's coins.
            if(isOpponentGymLoaded){
                // Every object found by a placed tag is the rival's here. The own objects are
                // inactive, and the tag search skips inactive objects.
                foreach(string tag in placedTags){
                    foreach(GameObject equipment in GameObject.FindGameObjectsWithTag(tag))
                        Destroy(equipment);
                }
                // currentEquipments is rebuilt from the restored objects through placedKey and
                // AddItemToCurrentList, so the rival's items drop out and the YogaMat/DumbellRack
                // names hold.
                currentEquipments.Clear();
                foreach(GameObject equipment in opponentHiddenObjectsList){
                    equipment.SetActive(true);
                    AddItemToCurrentList(placedKey(equipment));
                }
                opponentHiddenObjectsList.Clear();
                // Each saved value goes back to the SingletonClass field of the same name, undoing
                // the swap in loadOpponentGym. GetField finds public fields only.
                foreach(KeyValuePair<string, object> value in ownValuesInBattle)
                    typeof(SingletonClass).GetField(value.Key).SetValue(gameManagerRef, value.Value);
                ownValuesInBattle.Clear();
                Camera.main.transform.position = cameraPosition;
                Camera.main.transform.rotation = cameraRotation;
            }
            // coinsEarned is credited whether or not the rival's gym was loaded, and reset only
            // after that.
            addCoinData(coinsEarned);
            coinsEarned = 0;
            opponentPlayerConfig = null;
            opponentUserId = 0;
            isOpponentGymLoaded = false;
            gameManagerRef.isVisitingOthersGym = false;
            gameManagerRef.justVisitingGym = false;
            // The raid's PlayerPrefs return to idle: BattleStarted 0, an empty OpponentConfig, 0
            // coins and rival 0.
            clearBattlePrefs();
        }
    }
    // What a raid takes from the rival's saved game into gameManagerRef, changes and sends back: each
    // equipment's health and level, the guard counter and the drops waiting for the rival.
    static readonly string[] battleCounts = { "isSecurityGuardPresent", "isCakeDropped", "isIceCreamDropped" };
    /// <summary>
    /// These are the names in equipmentValues followed by the three battle counts. Concat is lazy,
    /// so each foreach reads equipmentValues anew, and loadOpponentGym and prepOpponentDataAndStore
    /// walk the same names in the same order.
    /// </summary>
    IEnumerable<string> opponentValues { get { return equipmentValues.Concat(battleCounts); } }
    // the raider's own opponentValues while the rival's are in gameManagerRef
    Dictionary<string, object> ownValuesInBattle = new Dictionary<string, object>();

    // The raid's start, once the own gym is saved with the visiting state on: a rival with a saved gym.
    void getRandomUser(){
        // The flag is set before the request, so CallSaveDataToServer will not start a second one
        // while this waits. The reply clears it whether it succeeds or fails.
        isGetRandomUserCalled = true;
        WWW www = new WWW(gameManagerRef.baseURL + "randomuser?APIKey=" + gameManagerRef.APIKey);
        StartCoroutine(resultForRandomUser(www));
    }
    IEnumerator resultForRandomUser(WWW www){
        yield return www;
        isGetRandomUserCalled = false;
        // On failure a network error prefab is shown and backFromBattleButton is sent to _code.
        // Nothing of the rival has been loaded at that point.
        if (www.error != null) {
            print ("no rival: "+www.error);
            Instantiate (Resources.Load ("Models/Prefabs/NetworkError"));
            _code.SendMessage("backFromBattleButton");
            yield break;
        }
        // The reply carries userId, userDetails (the rival's saved game as a JSON string) and
        // name. Convert.ToInt32 takes the id whatever numeric type the parser gives it.
        IDictionary reply = (IDictionary)MiniJSON.Json.Deserialize(www.text);
        opponentUserId = Convert.ToInt32(reply["userId"]);
        loadOpponentGym((string)reply["userDetails"]);
        _code.opponentName.text = (string)reply["name"];
        _code.startTimer();
        _code.showBattleInstruction();
        // Raid state reaches PlayerPrefs before the timer starts: coins back to 0, BattleStarted 1
        // and the rival's id.
        coinsEarned = 0;
        PlayerPrefs.SetInt("CoinsEarned", 0);
        PlayerPrefs.SetInt("BattleStarted", 1);
        PlayerPrefs.SetInt("OpponentUserId", opponentUserId);
        // The rival's state is stored at once, so a copy exists even if no hit lands.
        prepOpponentDataAndStore();
        // The timer is started by name so callReturnToOwnGym can stop it by name. BatleModeTime is
        // in seconds.
        StartCoroutine("BattleTimeOver", BatleModeTime);
    }
    // The own gym is put away and the rival's built from its saved game; the rival's values replace the
    // raider's own for the raid.
    void loadOpponentGym(string opponentDetails){
        // The camera is saved before anything changes, for returnToOwnGymMethod to restore.
        cameraPosition = Camera.main.transform.position;
        cameraRotation = Camera.main.transform.rotation;
        // Own placed objects are hidden and listed, not destroyed. The same placedTags later find
        // the rival's objects to destroy.
        foreach(string tag in placedTags){
            foreach(GameObject equipment in GameObject.FindGameObjectsWithTag(tag)){
                equipment.SetActive(false);
                opponentHiddenObjectsList.Add(equipment);
            }
        }
        opponentPlayerConfig = (IDictionary)MiniJSON.Json.Deserialize(opponentDetails);
        // The rival's details sit in userDetailsString only around prepareEquipments, with
        // _isPlayerDetailsTurn false. The own string is put back straight after.
        string ownDetails = gameManagerRef.userDetailsString;
        gameManagerRef.userDetailsString = opponentDetails;
        _isPlayerDetailsTurn = false;
        prepareEquipments();
        gameManagerRef.userDetailsString = ownDetails;
        // The rival's save must hold a values object with every name in opponentValues, and each
        // is read as an int.
        IDictionary opponentValuesSaved = (IDictionary)opponentPlayerConfig["values"];
        ownValuesInBattle.Clear();
        // For each name, the raider's value is kept before the rival's is written in, so
        // ownValuesInBattle ends with the raider's originals. For example, with own isCakeDropped
        // 2 and rival 0, ownValuesInBattle holds 2 and gameManagerRef shows 0 during the raid.
        foreach(string name in opponentValues){
            ownValuesInBattle[name] = typeof(SingletonClass).GetField(name).GetValue(gameManagerRef);
            typeof(SingletonClass).GetField(name).SetValue(gameManagerRef, Convert.ToInt32(opponentValuesSaved[name]));
        }
        isOpponentGymLoaded = true;
    }
    // The raid ends by itself when its time is up, as the end button ends it.
    IEnumerator BattleTimeOver(int seconds){
        // WaitForSeconds uses scaled time, so a timeScale of 0 holds the raid open.
        yield return new WaitForSeconds(seconds);
        _code.SendMessage("endbattleButton");
    }
    // The rival's state as the raid has left it, kept for sending at the end (or on the next start when
    // the raid is cut off): its values and the destroyed equipment's names.
    void prepOpponentDataAndStore(){
        // During a raid gameManagerRef holds the rival's values, so these are the rival's as the
        // raid left them. Each call replaces the stored JSON; dropCake and dropIceCream call it
        // after each change.
        Dictionary<string, object> opponentConfig = new Dictionary<string, object>();
        foreach(string name in opponentValues)
            opponentConfig[name] = typeof(SingletonClass).GetField(name).GetValue(gameManagerRef);
        // The log rides in the same JSON and is split out again by sendOpponentConfiguration.
        opponentConfig["battleModeLogString"] = gameManagerRef.battleModeLogString;
        PlayerPrefs.SetString("OpponentConfig", MiniJSON.Json.Serialize(opponentConfig));
    }
    // The raid's coin total; BattlePoint keeps it in PlayerPrefs "CoinsEarned" too.
    void addCoinsToOpponentAfterDestroyingEquipment(int coins){
        coinsEarned += coins;
    }
    // The stored rival state, the coins and the log go to the server.
    WWW sendOpponentConfiguration(int opponentUserId){
        // Reads back what prepOpponentDataAndStore stored, so it expects OpponentConfig to hold a
        // stored config.
        IDictionary opponentConfig = (IDictionary)MiniJSON.Json.Deserialize(PlayerPrefs.GetString("OpponentConfig"));
        // The log is taken out of the config and sent as its own log parameter, leaving
        // opponentConfig with only the values.
        string log = (string)opponentConfig["battleModeLogString"];
        opponentConfig.Remove("battleModeLogString");
        string url = gameManagerRef.baseURL + "battleresult?APIKey=" + gameManagerRef.APIKey;
        url += "&opponentId=" + opponentUserId;
        url += "&opponentConfig=" + WWW.EscapeURL(MiniJSON.Json.Serialize(opponentConfig));
        // The coins sent come from PlayerPrefs CoinsEarned, not from the coinsEarned field.
        url += "&coins=" + PlayerPrefs.GetInt("CoinsEarned");
        url += "&log=" + WWW.EscapeURL(log);
        return new WWW(url);
    }
    IEnumerator resultForSendOpponentConfiguration(WWW www){
        yield return www;
        // A failed send leaves OpponentConfig in PlayerPrefs.
        if (www.error == null) {
            Debug.Log("WWW battleresult Ok!: " + www.text);
            // delivered: a next start before the back button only credits the coins
            PlayerPrefs.SetString("OpponentConfig", "");
        } else {
            Debug.Log ("WWW Error: "+ www.error);
        }
    }
    // Battle's cake and ice-cream buttons drop one of the raider's own on the rival's gym.
    void dropCake(){
        // A cake drops only while the raider has one. cakeCount goes down by one, the rival's
        // isCakeDropped (swapped in for the raid) goes up by one, and the stored state is
        // refreshed. With cakeCount 0 nothing happens, not even the message.
        if(gameManagerRef.cakeCount > 0){
            gameManagerRef.cakeCount--;
            gameManagerRef.isCakeDropped++;
            prepOpponentDataAndStore();
            _code.showCakeDroppedMessage();
        }
    }
    void dropIceCream(){
        // Same as dropCake, with iceCreamCount and isIceCreamDropped.
        if(gameManagerRef.iceCreamCount > 0){
            gameManagerRef.iceCreamCount--;
            gameManagerRef.isIceCreamDropped++;
            prepOpponentDataAndStore();
            _code.showIceCreamDroppedMessage();
        }
    }
    void clearBattlePrefs(){
        // All four raid keys go back to idle. OpponentConfig is set to an empty string rather than
        // deleted.
        PlayerPrefs.SetInt("BattleStarted", 0);
        PlayerPrefs.SetString("OpponentConfig", "");
        PlayerPrefs.SetInt("CoinsEarned", 0);
        PlayerPrefs.SetInt("OpponentUserId", 0);
    }
    // The end of the raid: no more hits; the rival's state, the coins and the log go to the server, and
    // the result shows until the back button.
    public void callReturnToOwnGym(){
        // The timer stops first, so an end by button is not followed by a second endbattleButton
        // from BattleTimeOver.
        StopCoroutine("BattleTimeOver");
        // Set true here and set false by returnToOwnGymMethod.
        gameManagerRef.justVisitingGym = true;
        GameObject.Find("PlayerObject").GetComponent<PlayerController>().player_state = PlayerController.PlayerState.Idle;
        // The state is stored once more before sending, so the last drops and log go out. The send
        // then reads it back from PlayerPrefs.
        prepOpponentDataAndStore();
        StartCoroutine(resultForSendOpponentConfiguration(sendOpponentConfiguration(opponentUserId)));
        // The screen shows coinsEarned as it stands when the raid ends.
        _code.battleResultText.text = "Coins earned: " + coinsEarned;
        _code.enableBattleResultScreen();
    }
    // Every chat popup is moved off the screen, so only the one placed next shows.
    public void placeChatPopupOutside(){
        // All three popups share one off-screen world position.
        Vector3 outside = new Vector3(10000,10000,0);
        chatPopupObject.transform.position = outside;
        crewPopupObject.transform.position = outside;
        playerPopupObject.transform.position = outside;
    }
    // The popups show at the clicked row; the row sets chatPlayerID and chatCrewID after the call.
    public void placeChatPopup(Vector3 position){
        chatPopupObject.transform.position = position;
    }
    public void placePlayerPopup(Vector3 position){
        playerPopupObject.transform.position = position;
    }
    public void placeCrewPopup(Vector3 position){
        crewPopupObject.transform.position = position;
    }
    void changeGlobalChatState(){
        // Only the flag changes. The list follows at the next reloadChatWindow.
        isGlobalChat = true;
    }
    // The messages of global chat, or of the player's crew, oldest first, as rows of the chat area;
    // each row carries the sender's id and crew ("0" for none).
    void loadChatWindow(bool global){
        // isGlobalChat is set first, so reloadChatWindow repeats the same kind of chat. The
        // indicator shows until the reply.
        isGlobalChat = global;
        loadChatActivityIndicator();
        string url = gameManagerRef.baseURL + "getchat?APIKey=" + gameManagerRef.APIKey;
        url += "&global=" + (global ? 1 : 0);
        WWW www = new WWW(url);
        StartCoroutine(resultForLoadChatWindow(www));
    }
    IEnumerator resultForLoadChatWindow(WWW www){
        yield return www;
        // The indicator stops whatever the outcome. On failure the rows already shown stay.
        stopChatActivityIndicator();
        if (www.error != null) {
            print ("loading chat failed: "+www.error);
            yield break;
        }
        IDictionary reply = (IDictionary)MiniJSON.Json.Deserialize(www.text);
        // The old rows, found by their ChatPrefabScript, are destroyed before the new ones are
        // placed.
        chatDetailsArray = (List<object>)reply["messages"];
        foreach(ChatPrefabScript row in autoScrollableArea.contentContainer.GetComponentsInChildren<ChatPrefabScript>())
            Destroy(row.gameObject);
        yPosition = 0;
        foreach(IDictionary message in chatDetailsArray){
            layout = Instantiate(scrollpane) as tk2dUILayout;
            layout.transform.parent = autoScrollableArea.contentContainer.transform;
            layout.transform.localPosition = new Vector3(0, yPosition, 0);
            // Each row moves the next down by its own height from the layout bounds. For rows 40
            // and 55 high, the second sits at -40 and the list ends at -95.
            yPosition -= (layout.GetMaxBounds() - layout.GetMinBounds()).y;
            ChatPrefabScript row = layout.GetComponent<ChatPrefabScript>();
            // ToString takes the ids whatever JSON type they arrive in.
            row.playerID = message["userId"].ToString();
            row.groupID = message["groupId"].ToString();
            layout.transform.FindChild("Name").GetComponent<tk2dTextMesh>().text = (string)message["name"];
            layout.transform.FindChild("Message").GetComponent<tk2dTextMesh>().text = (string)message["message"];
        }
        // ContentLength is the rows' total height, the negative of the last yPosition: 95 in the
        // example above.
        autoScrollableArea.ContentLength = -yPosition;
    }
    // While the chat screen is open the periodic server check reloads the list shown.
    void reloadChatWindow(){
        if(isInChatScreen)
            loadChatWindow(isGlobalChat);
    }
    GameObject chatActivityIndicator;
    void loadChatActivityIndicator(){
        // Any indicator still up is removed first, so overlapping loads show at most one.
        stopChatActivityIndicator();
        chatActivityIndicator = new GameObject("ActivityIndicatorChat");
        chatActivityIndicator.transform.position = new Vector3(368.2f,0,-1834.024f);
        chatActivityIndicator.AddComponent<ActivityIndicatorChat>();
    }
    void stopChatActivityIndicator(){
        Destroy(chatActivityIndicator);
        chatActivityIndicator = null;
    }
    public void sendglobalChat(){
        string message = globalInput.text;
        // Empty input sends nothing. Otherwise the field and its shown mesh are cleared before the
        // send, and are not refilled if it fails.
        if(message.Length == 0)
            return;
        globalInput.text = "";
        globalInputMesh.text = "";
        sendChat(message, true);
    }
    public void sendcrewChat(){
        // Same as sendglobalChat for the crew's input; only chatText is cleared.
        string message = chatText.text;
        if(message.Length == 0)
            return;
        chatText.text = "";
        sendChat(message, false);
    }
    /// <summary>
    /// Words are masked before escaping, and on success the same kind of chat is reloaded to show
    /// the message.
    /// </summary>
    void sendChat(string message, bool global){
        string url = gameManagerRef.baseURL + "sendchat?APIKey=" + gameManagerRef.APIKey;
        url += "&global=" + (global ? 1 : 0);
        url += "&message=" + WWW.EscapeURL(maskAbusiveWords(message));
        WWW www = new WWW(url);
        StartCoroutine(resultForSendChat(www, global));
    }
    IEnumerator resultForSendChat(WWW www, bool global){
        yield return www;
        if (www.error != null) {
            print ("sending chat failed: "+www.error);
            yield break;
        }
        // A successful send reloads the list, so the new message appears with the server's order.
        loadChatWindow(global);
    }
    // Each word of the list found in the text is masked, one '*' a letter. The list puts the longer
    // forms first ("Fucking" before "Fuck"), so a longer form is masked whole.
    string maskAbusiveWords(string message){
        // string.Replace is ordinal and case-sensitive, so only exact matches are masked. A listed
        // four-letter word becomes ****. An empty word in the list makes Replace throw.
        foreach(string word in abusiveWordsList)
            message = message.Replace(word, new string('*', word.Length));
        return message;
    }
    public void Searchforgroups(){
        // isSearchingGroup is true only while the request waits; the reply clears it on success or
        // failure.
        isSearchingGroup = true;
        string url = gameManagerRef.baseURL + "crews?APIKey=" + gameManagerRef.APIKey;
        url += "&name=" + WWW.EscapeURL(searchgroupInput.text);
        WWW www = new WWW(url);
        StartCoroutine(resultForSearchforgroups(www));
    }
    IEnumerator resultForSearchforgroups(WWW www){
        yield return www;
        isSearchingGroup = false;
        if (www.error != null) {
            print ("crew search failed: "+www.error);
            yield break;
        }
        // The reply holds crews and userCrewId. The search text travels escaped in the name
        // parameter.
        IDictionary reply = (IDictionary)MiniJSON.Json.Deserialize(www.text);
        searchResultArray = (List<object>)reply["crews"];
        // the search tab's rows go when Reloadallscrolls clears the lists
        foreach(GameObject row in listCrews(searchResultArray, Convert.ToInt32(reply["userCrewId"]), _code.searchCrewBackground.transform))
            destroyArraylist.Add(row);
    }
    /// <summary>
    /// This is the same crews request with no name filter. Its rows go under the join-crew area and
    /// are not added to destroyArraylist, so only the sweep in listCrews removes them.
    /// </summary>
    void getCrewList(){
        string url = gameManagerRef.baseURL + "crews?APIKey=" + gameManagerRef.APIKey;
        WWW www = new WWW(url);
        StartCoroutine(resultForGetCrewList(www));
    }
    IEnumerator resultForGetCrewList(WWW www){
        yield return www;
        if (www.error != null) {
            print ("crew list failed: "+www.error);
            yield break;
        }
        IDictionary reply = (IDictionary)MiniJSON.Json.Deserialize(www.text);
        groupDetailsArray = (List<object>)reply["crews"];
        listCrews(groupDetailsArray, Convert.ToInt32(reply["userCrewId"]), scrollableAreaForJoinCrew.transform);
    }
    // How far each row of the crew lists stands below the one before.
    const float crewRowSpacing = 60;
    // A row from scrollPaneForJoinCrew for each crew, under parent in place of the rows it held, each
    // below the last, named "Crew"+id: its name, the crew to view (CrewPrefabScript) and its
    // button (ApplyButton), which leaves the player's own crew (3) and applies to any other (1).
    List<GameObject> listCrews(List<object> crews, int userCrewId, Transform parent){
        // Old rows are found by their CrewPrefabScript, so only rows carrying it are removed
        // before the new ones go in.
        foreach(CrewPrefabScript old in parent.GetComponentsInChildren<CrewPrefabScript>())
            Destroy(old.gameObject);
        List<GameObject> rows = new List<GameObject>();
        foreach(IDictionary crew in crews){
            int crewId = Convert.ToInt32(crew["crewId"]);
            tk2dUILayout row = Instantiate(scrollPaneForJoinCrew) as tk2dUILayout;
            row.name = "Crew" + crewId;
            row.transform.parent = parent;
            // Rows are a fixed 60 apart, so the fourth row (rows.Count 3) sits at -180.
            row.transform.localPosition = new Vector3(0, -crewRowSpacing * rows.Count, 0);
            row.GetComponentsInChildren<tk2dTextMesh>()[0].text = (string)crew["name"];
            row.GetComponent<CrewPrefabScript>().crewID = crewId.ToString();
            ApplyButton button = row.GetComponent<ApplyButton>();
            button.id = crewId;
            // A userCrewId that matches no crew in the list gives every row state 1.
            button.setJoinButtonState(crewId == userCrewId ? 3 : 1);
            rows.Add(row.gameObject);
        }
        return rows;
    }
    public void Creationofgroups(){
        // An empty or null name sends nothing; the description may be empty.
        if(string.IsNullOrEmpty(groupinput.text))
            return;
        string url = gameManagerRef.baseURL + "createcrew?APIKey=" + gameManagerRef.APIKey;
        url += "&name=" + WWW.EscapeURL(groupinput.text);
        url += "&description=" + WWW.EscapeURL(groupDescriptionInput.text);
        WWW www = new WWW(url);
        StartCoroutine(resultForCreationofgroups(www));
    }
    IEnumerator resultForCreationofgroups(WWW www){
        yield return www;
        if (www.error != null) {
            print ("crew not created: "+www.error);
            yield break;
        }
        // On success the player is marked owner and already in a crew. No list is reloaded.
        gameManagerRef.amIGroupOwner = true;
        groupState = GroupState.kAlreadyInGroup;
        print ("crew created");
    }
    /// <summary>
    /// groupId arrives as a float and is cut to an int, so 12.9 becomes 12. The request applies the
    /// player to that crew.
    /// </summary>
    public void Invitefrnds(float groupId){
        string url = gameManagerRef.baseURL + "applytocrew?APIKey=" + gameManagerRef.APIKey;
        url += "&crewId=" + (int)groupId;
        WWW www = new WWW(url);
        StartCoroutine(resultForInvitefrnds(www));
    }
    IEnumerator resultForInvitefrnds(WWW www){
        yield return www;
        if (www.error != null) {
            print ("application failed: "+www.error);
            yield break;
        }
        // groupState changes only on success; a failure leaves it as it was.
        groupState = GroupState.kInvited;
        print ("applied to the crew");
    }
    /// <summary>
    /// id is the applicant's user id. The reply is only printed.
    /// </summary>
    public void acceptInvitation(int id){
        string url = gameManagerRef.baseURL + "acceptapplicant?APIKey=" + gameManagerRef.APIKey;
        url += "&userId=" + id;
        WWW www = new WWW(url);
        StartCoroutine(resultForAnswer(www, "application accepted"));
    }
    // With the player's own id (leaveGroup) the player leaves the crew.
    public void rejectInvitation(int id){
        string url = gameManagerRef.baseURL + "rejectapplicant?APIKey=" + gameManagerRef.APIKey;
        url += "&userId=" + id;
        WWW www = new WWW(url);
        // The answer text doubles as the tag resultForAnswer checks, so this string and the one
        // compared there must stay identical.
        StartCoroutine(resultForAnswer(www, id == gameManagerRef.serverUserID ? "left the crew" : "application rejected"));
    }
    IEnumerator resultForAnswer(WWW www, string answer){
        yield return www;
        if (www.error != null) {
            print ("crew answer failed: "+www.error);
            yield break;
        }
        print (answer);
        if(answer == "left the crew"){
            gameManagerRef.amIGroupOwner = false;
            groupState = GroupState.kCanCreateGroup;
            _code.loadLeaveFromCrewWindow();
        }
    }
    public void visitCrew(){
        // chatCrewID must already hold the crew's id from the clicked row.
        string url = gameManagerRef.baseURL + "crew?APIKey=" + gameManagerRef.APIKey;
        url += "&crewId=" + chatCrewID;
        WWW www = new WWW(url);
        StartCoroutine(resultForVisitCrew(www));
    }
    IEnumerator resultForVisitCrew(WWW www){
        yield return www;
        if (www.error != null) {
            print ("crew not read: "+www.error);
            yield break;
        }
        // Old details are cleared only after a good reply, so a failed read leaves the previous
        // page as it was.
        destroyCrewDetails();
        crewMemberDetails = (IDictionary)MiniJSON.Json.Deserialize(www.text);
        List<object> members = (List<object>)crewMemberDetails["members"];
        crewName.text = (string)crewMemberDetails["name"];
        crewMemberCount.text = members.Count.ToString();
        crewDescriptionText.text = (string)crewMemberDetails["description"];
        // a member row from crewMemberPanel for each member, named "Member"+id, each below the last
        for(int i = 0; i < members.Count; i++){
            IDictionary member = (IDictionary)members[i];
            tk2dUILayout row = Instantiate(crewMemberPanel) as tk2dUILayout;
            row.name = "Member" + member["userId"];
            row.transform.parent = scrollableAreaForViewCrew.transform;
            // Member rows are 60 apart, so the third member sits at -120.
            row.transform.localPosition = new Vector3(0, -crewRowSpacing * i, 0);
            row.GetComponentsInChildren<tk2dTextMesh>()[0].text = (string)member["name"];
        }
        // the message control is this crew's owner's only
        bool isOwner = Convert.ToInt32(crewMemberDetails["ownerId"]) == gameManagerRef.serverUserID;
        _code.messageObject.transform.localScale = isOwner ? Vector3.one : Vector3.zero;
        _code.showCrewDetailsPage();
    }
    public void destroyCrewDetails(){
        // Each UI reference is tested with Unity's bool check, so an unset or destroyed one is
        // skipped. Every tk2dUILayout under the view area is destroyed.
        crewMemberDetails = null;
        if(scrollableAreaForViewCrew)
            foreach(tk2dUILayout row in scrollableAreaForViewCrew.GetComponentsInChildren<tk2dUILayout>())
                Destroy(row.gameObject);
        if(crewName)
            crewName.text = "";
        if(crewMemberCount)
            crewMemberCount.text = "";
        if(crewDescriptionText)
            crewDescriptionText.text = "";
    }
    // A list filled again: the rows of every list removed (Reloadallscrolls), the area's content empty.
    void startList(tk2dUIScrollableArea area){
        // All lists' rows go, not just this area's, because all lists share destroyArraylist and
        // yPosition.
        Reloadallscrolls();
        listArea = area;
        listArea.ContentLength = 0;
    }
    // A row from rowPrefab (layout) in the list `listArea`, below the rows before it, the list's
    // content as long as its rows; Reloadallscrolls removes it with the rows of every list.
    void addListRow(tk2dUILayout rowPrefab){
        // With rows 80 high, the third row sits at -160 and ContentLength becomes 240.
        layout = (tk2dUILayout)Instantiate(rowPrefab);
        layout.transform.parent = listArea.contentContainer.transform;
        layout.transform.localPosition = new Vector3(0, yPosition, 0);
        yPosition -= (layout.GetMaxBounds() - layout.GetMinBounds()).y;
        listArea.ContentLength = -yPosition;
        destroyArraylist.Add(layout.gameObject);
    }
    /// <summary>
    /// Acts on the row last made by addListRow through the shared layout, so it must follow that
    /// call. child is a name FindChild looks up among the row's children.
    /// </summary>
    void setRowText(string child, string text){
        layout.transform.FindChild(child).GetComponent<tk2dTextMesh>().text = text;
    }
    // The crew owner's message, from the InboxMessageBox popup, to the inbox of the crew's other members.
    void sendInboxMessage(string message){
        // Only the text is sent; which members receive it is left to the server.
        string url = gameManagerRef.baseURL + "sendinboxmessage?APIKey=" + gameManagerRef.APIKey;
        url += "&message=" + WWW.EscapeURL(message);
        WWW www = new WWW(url);
        StartCoroutine(resultForSendInboxMessage(www));
    }
    IEnumerator resultForSendInboxMessage(WWW www){
        yield return www;
        if (www.error != null) {
            print ("inbox message not sent: "+www.error);
            yield break;
        }
        print ("inbox message sent");
    }
    // The player's messages, a row each with the sender's name and the text.
    public void loadInbox(){
        WWW www = new WWW(gameManagerRef.baseURL + "inbox?APIKey=" + gameManagerRef.APIKey);
        StartCoroutine(resultForLoadInbox(www));
    }
    IEnumerator resultForLoadInbox(WWW www){
        yield return www;
        if (www.error != null) {
            print ("inbox not read: "+www.error);
            yield break;
        }
        IDictionary reply = (IDictionary)MiniJSON.Json.Deserialize(www.text);
        inboxDetailsArray = (List<object>)reply["messages"];
        // startList runs only after a good reply, so a failed read leaves the old list showing.
        startList(InboxScrollableArea);
        foreach(IDictionary message in inboxDetailsArray){
            addListRow(InboxPrefab);
            setRowText("Name", (string)message["name"]);
            setRowText("Message", (string)message["message"]);
        }
        // The message text is cleared when the list has rows.
        inboxMessage.Text = inboxDetailsArray.Count == 0 ? "No messages" : "";
    }
    // The raids the player made and suffered, a row each saying who raided whom and the coins the
    // raid earned, with the destroyed equipment's sprites laid out in a row (BattleLogScript).
    public void loadBattleLog(){
        WWW www = new WWW(gameManagerRef.baseURL + "battlelog?APIKey=" + gameManagerRef.APIKey);
        StartCoroutine(resultForLoadBattleLog(www));
    }
    IEnumerator resultForLoadBattleLog(WWW www){
        yield return www;
        if (www.error != null) {
            print ("battle log not read: "+www.error);
            yield break;
        }
        IDictionary reply = (IDictionary)MiniJSON.Json.Deserialize(www.text);
        gameManagerRef.battleLogList = (List<object>)reply["logs"];
        startList(BattlelogScrollableArea);
        foreach(IDictionary log in gameManagerRef.battleLogList){
            addListRow(battlelogprefab);
            // A raid by the player reads "You raided" plus the rival's name; any other row names
            // the raider. raiderId is compared as an int with serverUserID.
            if(Convert.ToInt32(log["raiderId"]) == gameManagerRef.serverUserID)
                setRowText("Name", "You raided " + log["rivalName"]);
            else
                setRowText("Name", log["raiderName"] + " raided you");
            setRowText("Coins", log["coins"].ToString());
            // destroyed is handed as one string to the row's setLogDetailString.
            layout.SendMessage("setLogDetailString", (string)log["destroyed"]);
        }
        battleLogMessage.Text = gameManagerRef.battleLogList.Count == 0 ? "No battles yet" : "";
    }
    // The crews as the server ranks them, a row each with the rank, name and member count; the
    // row opens the crew (CrewPrefabScript).
    public void getTopCrewLeaderBoard(){
        // This request carries no API key.
        WWW www = new WWW(gameManagerRef.baseURL + "topcrews");
        StartCoroutine(resultForTopCrewLeaderBoard(www));
    }
    IEnumerator resultForTopCrewLeaderBoard(WWW www){
        yield return www;
        if (www.error != null) {
            print ("top crews not read: "+www.error);
            yield break;
        }
        IDictionary reply = (IDictionary)MiniJSON.Json.Deserialize(www.text);
        List<object> crews = (List<object>)reply["crews"];
        startList(TopcrewScrollableArea);
        for(int i = 0; i < crews.Count; i++){
            IDictionary crew = (IDictionary)crews[i];
            addListRow(topcrewprefab);
            // The rank is the list position plus one, so the server's order is the ranking: index
            // 0 shows 1.
            setRowText("Rank", (i + 1).ToString());
            setRowText("Name", (string)crew["name"]);
            setRowText("Members", crew["memberCount"].ToString());
            layout.GetComponent<CrewPrefabScript>().crewID = crew["crewId"].ToString();
        }
        topCrewMessage.Text = crews.Count == 0 ? "No crews yet" : "";
    }
    // The players as the server ranks them, a row each with the rank, name and level; the row
    // opens the player's popup (ChatPrefabScript).
    public void getTopPlayerLeaderBoard(){
        // Like the crew board, this request carries no API key.
        WWW www = new WWW(gameManagerRef.baseURL + "topplayers");
        StartCoroutine(resultForTopPlayerLeaderBoard(www));
    }
    IEnumerator resultForTopPlayerLeaderBoard(WWW www){
        yield return www;
        if (www.error != null) {
            print ("top players not read: "+www.error);
            yield break;
        }
        IDictionary reply = (IDictionary)MiniJSON.Json.Deserialize(www.text);
        List<object> players = (List<object>)reply["players"];
        startList(TopplayerScrollableArea);
        for(int i = 0; i < players.Count; i++){
            IDictionary player = (IDictionary)players[i];
            addListRow(topplayerprefab);
            setRowText("Rank", (i + 1).ToString());
            setRowText("Name", (string)player["name"]);
            setRowText("Level", player["level"].ToString());
            // The row keeps the player's id and crew id as strings for the popup it opens.
            ChatPrefabScript row = layout.GetComponent<ChatPrefabScript>();
            row.playerID = player["userId"].ToString();
            row.groupID = player["crewId"].ToString();
        }
    }
}

/// <summary>
/// A MonoBehaviour whose fields are internal: an array of body objects, lists of SaveStructure
/// equipment and player records, and two flags that start false.
/// </summary>
public class baseShared : MonoBehaviour{
    internal GameObject[] bodies;

    /// <summary>
    /// Both lists start null until something assigns them.
    /// </summary>
    internal List<SaveStructure.Equipments> _Equipments;
    internal List<SaveStructure.Player> _Player;
    internal bool isSaving = false;
    internal bool isLoading = false;
}
