/*
 * Runs the in-game store: buyItem takes a store button's tag, checks the price against
 * gameManagerRef.PlayerCoins, records the item as owned in gameManagerRef's dictionaries or
 * counters, charges through addCoinData and refreshes the matching store or fridge button. Tags
 * come in blocks of a hundred (coin packs 1-4, decorations 101-111, food 201-213, equipment
 * 301-310, characters 401-418, extras 501-505, info 601-604), and the key arrays below turn a key
 * back into its tag by index. useItem uses the same tags to place, eat or wear an owned item,
 * applying foodEffects through addToStat and addXP. Shield and banana timers run as coroutines
 * started by name, so they can be stopped and restarted by that name.
 */
using UnityEngine;
using System;
using System.Collections;


	public partial class _GameSaveLoad : MonoBehaviour  {
		
		 /// <summary>
		 /// Every branch sits behind uiManager.isUIOpened, so a tag sent while the store UI is
		 /// closed does nothing; an unknown tag also does nothing.
		 /// </summary>
		 void buyItem(int tag){
		
			// Both lookups run on every call, by object name; if "Code" or "PlayerObject" is
			// absent or inactive, Find returns null and the next line throws.
			LBUIManager uiManager = GameObject.Find("Code").GetComponent("LBUIManager") as LBUIManager;
		
			GameObject player = GameObject.Find("PlayerObject");
			PlayerController playerController = player.GetComponent<PlayerController>();
		
			// Within each paid case, the price check, the owned-state write, the button refresh
			// and the coin deduction happen together. A failed check only shows the popup, with
			// the case's own tag.
			if(uiManager.isUIOpened){
		
				switch(tag){
				// On iPhone the coins come from the store purchase, not from here. On Android the
				// request goes by message to androidPurchaseManager. On any other platform the
				// coins are added at once.
				case 1:
					print("buy 220 Coins");
					if (Application.platform == RuntimePlatform.IPhonePlayer)
					{
						loadActivityIndicator(new Vector3(0, 0, -3000.633f));
						setIsInPurchaseMode(1);
						// The product index passed to PurchaseItem does not follow the tag order:
						// 220 coins is 1, 500 is 3, 1100 is 0 and 2500 is 2.
						PurchaseItem(1);
					}
					else if(Application.platform == RuntimePlatform.Android)
					{
						androidPurchaseManager.SendMessage("purchase220Coins");
					}else{
						addCoinData(220);
					}
					break;
				
				case 2:
					print(" 500 Coins");
					if (Application.platform == RuntimePlatform.IPhonePlayer)
					{
						loadActivityIndicator(new Vector3(0, 0, -3000.633f));
						setIsInPurchaseMode(1);
						PurchaseItem(3);
					}
					else if(Application.platform == RuntimePlatform.Android)
					{
						androidPurchaseManager.SendMessage("purchase500Coins");
					}else{
						addCoinData(500);
					}
					break;
				
				case 3:
					print("buy 1100 Coins");
					if (Application.platform == RuntimePlatform.IPhonePlayer)
					{
						loadActivityIndicator(new Vector3(0, 0, -3000.633f));
						setIsInPurchaseMode(1);
						PurchaseItem(0);
					}
					else if(Application.platform == RuntimePlatform.Android)
					{
						androidPurchaseManager.SendMessage("purchase1100Coins");
					}else{
						addCoinData(1100);
					}
					break;
				
				case 4:
					print("buy 2500 Coins");
					if (Application.platform == RuntimePlatform.IPhonePlayer)
					{
						loadActivityIndicator(new Vector3(0, 0, -3000.633f));
						setIsInPurchaseMode(1);
						PurchaseItem(2);
					}
					else if(Application.platform == RuntimePlatform.Android)
					{
						androidPurchaseManager.SendMessage("purchase2500Coins");
					}else{
						addCoinData(2500);
					}
					break;
				
				case 101:
					print("Decoration_Blue_DJ");
					if(gameManagerRef.PlayerCoins >= 200){
						// The dictionary is written before changeStateOfDecorationOnStore, which
						// reads this entry to pick the button's state. Reversed, the button would
						// get the old state.
						gameManagerRef.availableDecorations["Decoration_Blue_DJ"] = "Purchased";
						changeStateOfDecorationOnStore("Decoration_Blue_DJ");
		
						// Each decoration case bumps one counter on gameManagerRef, named in that
						// case. The counter is not always named after the decoration.
						gameManagerRef.DJBooth1Count++;
						// The price is passed negated to addCoinData, and it matches the figure
						// checked just above. 200 coins with this 200-coin booth passes (>=) and
						// leaves 0.
						addCoinData(-200);
					}else{
						CreateNotEnoughCoinsMsg(101);
					}
					break;	
				
				case 102:
					print("Decoration_Yello_DJ1");
					if(gameManagerRef.PlayerCoins >= 550){
						gameManagerRef.availableDecorations["Decoration_Yello_DJ1"] = "Purchased";
						changeStateOfDecorationOnStore("Decoration_Yello_DJ1");
		
						gameManagerRef.DJBooth2Count++;
						addCoinData(-550);
					}else{
						CreateNotEnoughCoinsMsg(102);
					}
					break;
				
				case 103:
					print("Decoration_Big_light_stand1");
					if(gameManagerRef.PlayerCoins >= 800){
						gameManagerRef.availableDecorations["Decoration_Big_light_stand1"] = "Purchased";
						changeStateOfDecorationOnStore("Decoration_Big_light_stand1");
		
						gameManagerRef.LightStand1Count++;
						addCoinData(-800);
					}else{
						CreateNotEnoughCoinsMsg(103);
					}
					break;
				
				case 104:
					print("Decoration_Mid_light_stand1");
					if(gameManagerRef.PlayerCoins >= 400){
						gameManagerRef.availableDecorations["Decoration_Mid_light_stand1"] = "Purchased";
						changeStateOfDecorationOnStore("Decoration_Mid_light_stand1");
		
						gameManagerRef.LightStand2Count++;
						addCoinData(-400);
					}else{
						CreateNotEnoughCoinsMsg(104);
					}
					break;
				
				case 105:
					print("Decoration_TV");
					if(gameManagerRef.PlayerCoins >= 200){
						gameManagerRef.availableDecorations["Decoration_TV"] = "Purchased";
						changeStateOfDecorationOnStore("Decoration_TV");
		
						gameManagerRef.LightStand3Count++;
						addCoinData(-200);
					}else{
						CreateNotEnoughCoinsMsg(105);
					}
					break;
				
				case 106:
					print("Decoration_FlowerPot1");
					if(gameManagerRef.PlayerCoins >= 500){
						gameManagerRef.availableDecorations["Decoration_FlowerPot1"] = "Purchased";
						changeStateOfDecorationOnStore("Decoration_FlowerPot1");
		
						gameManagerRef.LightStand4Count++;
						addCoinData(-500);
					}else{
						CreateNotEnoughCoinsMsg(106);
					}
					break;
				
				case 107:
					print("Decoration_Medium_speaker1");
					if(gameManagerRef.PlayerCoins >= 150){
						gameManagerRef.availableDecorations["Decoration_Medium_speaker1"] = "Purchased";
						changeStateOfDecorationOnStore("Decoration_Medium_speaker1");
		
						gameManagerRef.Speaker1Count++;
						addCoinData(-150);
					}else{
						CreateNotEnoughCoinsMsg(107);
					}
					break;
				
				case 108:
					print("Decoration_stand_speaker1");
					if(gameManagerRef.PlayerCoins >= 250){
						gameManagerRef.availableDecorations["Decoration_stand_speaker1"] = "Purchased";
						changeStateOfDecorationOnStore("Decoration_stand_speaker1");
		
						gameManagerRef.Speaker2Count++;
						addCoinData(-250);
					}else{
						CreateNotEnoughCoinsMsg(108);
					}
					break;
				
				case 109:
					print("Decoration_Statue1");
					if(gameManagerRef.PlayerCoins >= 550){
						gameManagerRef.availableDecorations["Decoration_Statue1"] = "Purchased";
						changeStateOfDecorationOnStore("Decoration_Statue1");
		
						gameManagerRef.Statue1Count++;
						addCoinData(-550);
					}else{
						CreateNotEnoughCoinsMsg(109);
					}
					break;
				
				case 110:
					print("Decoration_Statue2");
					if(gameManagerRef.PlayerCoins >= 1000){
						gameManagerRef.availableDecorations["Decoration_Statue2"] = "Purchased";
						changeStateOfDecorationOnStore("Decoration_Statue2");
		
						gameManagerRef.Statue2Count++;
						addCoinData(-1000);
					}else{
						CreateNotEnoughCoinsMsg(110);
					}
					break;
				
				case 111:
					print("Decoration_FlowerPot2");
					if(gameManagerRef.PlayerCoins >= 350){
						gameManagerRef.availableDecorations["Decoration_FlowerPot2"] = "Purchased";
						changeStateOfDecorationOnStore("Decoration_FlowerPot2");
		
						gameManagerRef.Speaker3Count++;
						addCoinData(-350);
					}else{
						CreateNotEnoughCoinsMsg(111);
					}
					break;
				
				case 201:
					print("Banana");
					// A banana takes no coins, and the check passes for any coins of zero or more.
					// The only limit is the buy count below.
					if(gameManagerRef.PlayerCoins >= 0 || gameManagerRef.isInTutorialMode){
						gameManagerRef.availableFoodItems["Banana"] = "Unused";
		
						gameManagerRef.bananaCount++;
						print("banana by count>>>"+gameManagerRef.bananaCount);
						// bananaBuyCount counts buys since the last reset. The fifth buy makes it
						// 5, which is more than 4 and locks the button.
						bananaBuyCount++;
		
						if (bananaBuyCount>4)
						{
							bananaBuyBtn.gameObject.SetActive(false);
							bananaBuyDsbBtn.SetActive(true);
							// The time is stored as the string form of DateTime.ToBinary, which
							// DateTime.FromBinary can turn back into the same local time.
							gameManagerRef.bananaPurchaseTime =DateTime.Now.ToBinary().ToString();
							// 1800 seconds is thirty minutes. The coroutine is started by name, so
							// the float reaches EnableBanana's seconds parameter.
							StartCoroutine("EnableBanana",1800f);
						}
		
						// The fridge button is refreshed after the count is raised, so it shows
						// the new count. Going from 0 to 1 switches it to usable.
						activateFoodItemOnFridge("Banana");
					}else{
						CreateNotEnoughCoinsMsg(201);
					}
					break;
				
				case 202:
				print("Broccoli");
					if(gameManagerRef.PlayerCoins >= 20){
						// The dictionary marks the food as stocked, and the counter holds how many
						// are left. useItem and activateFoodItemOnFridge read only the counter.
						gameManagerRef.availableFoodItems["Broccoli"] = "Unused";
						gameManagerRef.broccoliCount++;
						addCoinData(-20);
		
						activateFoodItemOnFridge("Broccoli");
					}else{
						CreateNotEnoughCoinsMsg(202);
					}
					break;
				
				case 203:
					print("Burger");
					if(gameManagerRef.PlayerCoins >= 10){
						gameManagerRef.availableFoodItems["Burger"] = "Unused";
						gameManagerRef.burgerCount++;
						addCoinData(-10);
		
						activateFoodItemOnFridge("Burger");
					}else{
						CreateNotEnoughCoinsMsg(203);
					}
					break;
				
				case 204:
					print("Chicken");
					if(gameManagerRef.PlayerCoins >= 20){
						gameManagerRef.availableFoodItems["Chicken"] = "Unused";
						gameManagerRef.chickenCount++;
						print("chicken by count>>>"+gameManagerRef.chickenCount);
						addCoinData(-20);
		
						activateFoodItemOnFridge("Chicken");
					}else{
						CreateNotEnoughCoinsMsg(204);
					}
					break;
				
				case 205:
					print("EnergyDrink");
					if(gameManagerRef.PlayerCoins >= 20){
						gameManagerRef.availableFoodItems["EnergyDrink"] = "Unused";
						gameManagerRef.energyDrinkCount++;
		
						print("EnergyDrink by count>>>"+gameManagerRef.energyDrinkCount);
						addCoinData(-20);
		
						activateFoodItemOnFridge("EnergyDrink");
					}else{
						CreateNotEnoughCoinsMsg(205);
					}
					break;
				
				case 206:
					print("FatBurnerPills");
					if(gameManagerRef.PlayerCoins >= 150){
						gameManagerRef.availableFoodItems["FatBurnerPills"] = "Unused";
						gameManagerRef.fatBurnerPillCount++;
						print("chicken by count>>>"+gameManagerRef.fatBurnerPillCount);
						addCoinData(-150);
		
						activateFoodItemOnFridge("FatBurnerPills");
					}else{
						CreateNotEnoughCoinsMsg(206);
					}
					break;
				
				case 207:
					print("MuscleBoosterPills");
					if(gameManagerRef.PlayerCoins >= 150){
						gameManagerRef.availableFoodItems["MuscleBoosterPills"] = "Unused";
						gameManagerRef.muscleBoosterPillCount++;
						addCoinData(-150);
		
						activateFoodItemOnFridge("MuscleBoosterPills");
					}else{
						CreateNotEnoughCoinsMsg(207);
					}
					break;
				
				case 208:
					print("Pizza");
					if(gameManagerRef.PlayerCoins >= 15){
						gameManagerRef.availableFoodItems["Pizza"] = "Unused";
						gameManagerRef.pizzaCount++;
						print("chicken by count>>>"+gameManagerRef.pizzaCount);
						addCoinData(-15);
		
						activateFoodItemOnFridge("Pizza");
					}else{
						CreateNotEnoughCoinsMsg(208);
					}
					break;
				
				case 209:
					print("Steak");
					if(gameManagerRef.PlayerCoins >= 25){
						gameManagerRef.availableFoodItems["Steak"] = "Unused";
						gameManagerRef.steakCount++;
						addCoinData(-25);
		
						activateFoodItemOnFridge("Steak");
					}else{
						CreateNotEnoughCoinsMsg(209);
					}
					
					break;
				
				case 210:
					print("Proteinshake");
					if(gameManagerRef.PlayerCoins >= 25){
						gameManagerRef.availableFoodItems["ProteinShake"] = "Unused";
						gameManagerRef.proteinShakeCount++;
						addCoinData(-25);
		
						activateFoodItemOnFridge("ProteinShake");
					}else{
						CreateNotEnoughCoinsMsg(210);
					}
					break;
					
				case 211:
					print("Water");
					// Water has no counter and no price. The check fails only if coins are
					// negative, and even then no popup is shown.
					if(gameManagerRef.PlayerCoins >= 0){
						gameManagerRef.availableFoodItems["Water"] = "Unused";
						gameManagerRef.PlayerCoins -= 0;
		
						activateFoodItemOnFridge("Water");
					}else{
		
					}
					
					break;
				
				case 212:
					print("cake");
					if(gameManagerRef.PlayerCoins >= 90){
						// Tags 212 and 501 do the same, as do 213 and 502. They only raise a
						// counter and touch neither availableFoodItems nor the fridge popup.
						gameManagerRef.cakeCount+=1;
						addCoinData(-90);
					}else{
						CreateNotEnoughCoinsMsg(212);
					}
					break;
				
				case 213:
					print("ice cream");
					if(gameManagerRef.PlayerCoins >= 80){
						gameManagerRef.iceCreamCount+=1;
						addCoinData(-80);
					}else{
						CreateNotEnoughCoinsMsg(213);
					}
					break;
				
				
				case 301:
					print("Benchpress");
					if(gameManagerRef.PlayerCoins >= 360){
						// Equipment keys match equipmentKeys exactly, so
						// callBuyButtonInEquipmentToChangeState can find the button at 301 plus
						// the key's index.
						gameManagerRef.availableEquipments["BenchPress"] = "Purchased";
						callBuyButtonInEquipmentToChangeState("BenchPress");
						addCoinData(-360);
		
					}else{
						CreateNotEnoughCoinsMsg(301);
					}
					break;
				
				case 302:
					print("Bycyle");
					if(gameManagerRef.PlayerCoins >= 160){
						gameManagerRef.availableEquipments["Cycle"] = "Purchased";
						callBuyButtonInEquipmentToChangeState("Cycle");
						addCoinData(-160);
		
					}else{
						CreateNotEnoughCoinsMsg(302);
					}
					break;
				
				case 303:
					print("Chinups");
					// In tutorial mode chinups are granted whatever the coins, and the charge is
					// skipped. Outside it they cost 120.
					if(gameManagerRef.PlayerCoins >= 120 || gameManagerRef.isInTutorialMode){
						gameManagerRef.availableEquipments["Chinups"] = "Purchased";
						callBuyButtonInEquipmentToChangeState("Chinups");
		
						if(!gameManagerRef.isInTutorialMode){
							addCoinData(-120);
						}
		
		
					}else{
						CreateNotEnoughCoinsMsg(303);
					}
					break;
				
				case 304:
					print("Situps");
					// Situps cost nothing, so the check passes whenever coins are zero or more.
					if(gameManagerRef.PlayerCoins >= 0){
						gameManagerRef.availableEquipments["Situps"] = "Purchased";
						callBuyButtonInEquipmentToChangeState("Situps");
					}else{
						CreateNotEnoughCoinsMsg(304);
					}
					break;
				
				case 305:
					print("Dumbell");
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.availableEquipments["Dumbell"] = "Purchased";
						callBuyButtonInEquipmentToChangeState("Dumbell");
						addCoinData(-180);
						
					}else{
						CreateNotEnoughCoinsMsg(305);
					}
					break;
				
				case 306:
					print("Legpress");
					if(gameManagerRef.PlayerCoins >= 340){
						gameManagerRef.availableEquipments["LegPress"] = "Purchased";
						callBuyButtonInEquipmentToChangeState("LegPress");
						addCoinData(-340);
						
					}else{
						CreateNotEnoughCoinsMsg(306);
					}
					break;
				
				case 307:
					print("Shoulderpress");
					if(gameManagerRef.PlayerCoins >= 260){
						gameManagerRef.availableEquipments["ShoulderPress"] = "Purchased";
						callBuyButtonInEquipmentToChangeState("ShoulderPress");
						addCoinData(-260);
						
					}else{
						CreateNotEnoughCoinsMsg(307);
					}
					break;
				
				case 308:
					print("Squats");
					if(gameManagerRef.PlayerCoins >= 360){
						gameManagerRef.availableEquipments["Squats"] = "Purchased";
						callBuyButtonInEquipmentToChangeState("Squats");
						addCoinData(-360);
						
					}else{
						CreateNotEnoughCoinsMsg(308);
					}
					break;
				
				case 309:
					print("Threadmill");
					if(gameManagerRef.PlayerCoins >= 240){
						gameManagerRef.availableEquipments["Threadmill"] = "Purchased";
						callBuyButtonInEquipmentToChangeState("Threadmill");
						addCoinData(-240);
						
					}else{
						CreateNotEnoughCoinsMsg(309);
					}
					break;
				
				case 310:
					print("PunchBag");
					if(gameManagerRef.PlayerCoins >= 360){
						gameManagerRef.availableEquipments["PunchBag"] = "Purchased";
						callBuyButtonInEquipmentToChangeState("PunchBag");
						addCoinData(-360);
						
					}else{
						CreateNotEnoughCoinsMsg(310);
					}
					break;
					
				case 401:
					print("character 1");
					if(gameManagerRef.PlayerCoins >= 180){
						// The figure is rebuilt at once from playerGender and PlayerType, so both
						// must be set before createPlayer.
						gameManagerRef.playerGender="Male";
						gameManagerRef.PlayerType=1;
						playerController.createPlayer();
						addCoinData(-180);
						// The entry's digits after "Character" are read back by
						// changeSteteOfCharactersOnStore. "Character1" becomes button 401.
						gameManagerRef.availableCharacters.Add("Character"+1);
						// Every owned character's button is set to Purchased again, not just this
						// one.
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(401);
					}
					break;
				
				case 402:
					print("character 2");
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.playerGender="Male";
						gameManagerRef.PlayerType=2;
						playerController.createPlayer();
						addCoinData(-180);
						gameManagerRef.availableCharacters.Add("Character"+2);
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(402);
					}
					break;
				
				case 403:
					print("character 3");
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.playerGender="Male";
						gameManagerRef.PlayerType=3;
						playerController.createPlayer();
						addCoinData(-180);
						gameManagerRef.availableCharacters.Add("Character"+3);
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(403);
					}
					break;
				
				case 404:
					print("character 4");
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.playerGender="Male";
						gameManagerRef.PlayerType=4;
						playerController.createPlayer();
						addCoinData(-180);
						gameManagerRef.availableCharacters.Add("Character"+4);
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(404);
					}
					break;
				
				case 405:
					print("character 5");
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.playerGender="Male";
						gameManagerRef.PlayerType=5;
						playerController.createPlayer();
						addCoinData(-180);
						gameManagerRef.availableCharacters.Add("Character"+5);
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(405);
					}
					break;
				
				case 406:
					print("character 6");
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.playerGender="Male";
						gameManagerRef.PlayerType=6;
						playerController.createPlayer();
						addCoinData(-180);
						gameManagerRef.availableCharacters.Add("Character"+6);
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(406);
					}
					break;
					
				case 407:
					print("character 7");
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.playerGender="Male";
						gameManagerRef.PlayerType=7;
						playerController.createPlayer();
						addCoinData(-180);
						gameManagerRef.availableCharacters.Add("Character"+7);
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(407);
					}
					break;
				
				case 408:
					print("character 8");
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.playerGender="Male";
						gameManagerRef.PlayerType=8;
						playerController.createPlayer();
						addCoinData(-180);
						gameManagerRef.availableCharacters.Add("Character"+8);
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(408);
					}
					break;
				
				case 409:
					print("character 9");
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.playerGender="Male";
						gameManagerRef.PlayerType=9;
						playerController.createPlayer();
						addCoinData(-180);
						gameManagerRef.availableCharacters.Add("Character"+9);
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(409);
					}
					break;
				
				case 410:
					print("character 10");
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.playerGender="Male";
						gameManagerRef.PlayerType=10;
						playerController.createPlayer();
						addCoinData(-180);
						gameManagerRef.availableCharacters.Add("Character"+10);
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(410);
					}
					break;
				
				case 411:
					print("character 11");
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.playerGender="Male";
						gameManagerRef.PlayerType=11;
						playerController.createPlayer();
						addCoinData(-180);
						gameManagerRef.availableCharacters.Add("Character"+11);
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(411);
					}
					break;
				
				case 412:
					print("character 11");
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.playerGender="Female";
						// Female types restart at 1 while the character number goes on from 12.
						// Tag 412 is female type 1, stored as "Character12".
						gameManagerRef.PlayerType=1;
						playerController.createPlayer();
						addCoinData(-180);
						gameManagerRef.availableCharacters.Add("Character"+12);
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(412);
					}
					break;
				
				case 413:
					print("character 11");
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.playerGender="Female";
						gameManagerRef.PlayerType=2;
						playerController.createPlayer();
						addCoinData(-180);
						gameManagerRef.availableCharacters.Add("Character"+13);
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(413);
					}
					break;
				
				case 414:
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.playerGender="Female";
						gameManagerRef.PlayerType=3;
						playerController.createPlayer();
						addCoinData(-180);
						gameManagerRef.availableCharacters.Add("Character"+14);
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(414);
					}
					break;
				
				case 415:
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.playerGender="Female";
						gameManagerRef.PlayerType=4;
						playerController.createPlayer();
						addCoinData(-180);
						gameManagerRef.availableCharacters.Add("Character"+15);
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(415);
					}
					break;
				
				case 416:
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.playerGender="Female";
						gameManagerRef.PlayerType=5;
						playerController.createPlayer();
						addCoinData(-180);
						gameManagerRef.availableCharacters.Add("Character"+16);
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(416);
					}
					break;
				
				case 417:
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.playerGender="Female";
						gameManagerRef.PlayerType=6;
						playerController.createPlayer();
						addCoinData(-180);
						gameManagerRef.availableCharacters.Add("Character"+17);
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(417);
					}
					break;
				
				case 418:
					if(gameManagerRef.PlayerCoins >= 180){
						gameManagerRef.playerGender="Female";
						gameManagerRef.PlayerType=7;
						playerController.createPlayer();
						addCoinData(-180);
						gameManagerRef.availableCharacters.Add("Character"+18);
						changeSteteOfCharactersOnStore();
					}else{
						CreateNotEnoughCoinsMsg(418);
					}
					
					break;
					
				case 501:
					print("Cake");
					if(gameManagerRef.PlayerCoins >= 90){
						gameManagerRef.cakeCount+=1;
						addCoinData(-90);
					}else{
						CreateNotEnoughCoinsMsg(501);
					}
					break;
				
				case 502:
					print("Ice cream");
					if(gameManagerRef.PlayerCoins >= 80){
						gameManagerRef.iceCreamCount+=1;
						addCoinData(-80);
					}else{
						CreateNotEnoughCoinsMsg(502);
					}
					break;
				
				case 503:
					if(gameManagerRef.PlayerCoins >= 240){
		
						// ShieldType is kept in PlayerPrefs, where EnableShieldButtons reads it to
						// choose which button stays hidden while the shield runs.
						PlayerPrefs.SetInt("ShieldType", 1);
						addCoinData(-240);
		
						shield1BuyButton.gameObject.SetActive(false);
						shield2BuyButton.gameObject.SetActive(true);
		
						// 14400 seconds is four hours. Buying either shield replaces any countdown
						// already running.
						enableShield(14400);
		
					}else{
						CreateNotEnoughCoinsMsg(503);
					}
		
					break;
				
				case 504:
					if(gameManagerRef.PlayerCoins >= 120){
		
						PlayerPrefs.SetInt("ShieldType",2);
						addCoinData(-120);
						shield1BuyButton.gameObject.SetActive(true);
						shield2BuyButton.gameObject.SetActive(false);
		
						// 7200 seconds is two hours. The buttons swap the other way from tag 503,
						// so the shield not bought stays on offer.
						enableShield(7200);
		
					}else{
						CreateNotEnoughCoinsMsg(504);
					}
		
					break;
				
				case 505://security guard buy
					if(gameManagerRef.PlayerCoins >= 200){
						// The guard's button is hidden here. Only activateSecurityGuard(false),
						// clearing the guard, undoes the object's state, and that does not show
						// the button again.
						securityGuardBuyButton.gameObject.SetActive(false);
						addCoinData(-200);
						activateSecurityGuard(true);
					}else{
						CreateNotEnoughCoinsMsg(505);
					}
					break;
					
				case 601:
					print("Cake info");
					break;
				
				case 602:
					print("Ice Cream Info");
					break;
				
				case 603:
					print("Security Guard info 1");
					// Info tags charge nothing and change no state. Tags 603 and 604 only spawn a
					// prefab loaded by its Resources path.
					Instantiate(Resources.Load("Models/Prefabs/Shield1"));
					break;
				
				case 604:
					print("Security guard info 2");
					Instantiate(Resources.Load("Models/Prefabs/Shield2"));
					break;
					
					default:
				
					break;
				}
		}
	}
		// The not-enough-coins popup, the same for a store tag and for 1000 (battle), 1001 and 1002
		// (venue visits); its button closes it (DestroyObject).
		public void CreateNotEnoughCoinsMsg(int tag){
		// Tag is used only in the log line. Each call spawns a new popup, so repeated failures
		// stack them.
		print ("not enough coins for "+tag);
		Instantiate (Resources.Load ("Models/Prefabs/NotEnoughCoins"));
	}
	// The store's keys in the order of their buyItem tags: decorations from 101, food from 201,
	// equipment from 301. Characters are "Character"+(tag-400).
	static readonly string[] decorationKeys = {"Decoration_Blue_DJ", "Decoration_Yello_DJ1", "Decoration_Big_light_stand1",
		"Decoration_Mid_light_stand1", "Decoration_TV", "Decoration_FlowerPot1", "Decoration_Medium_speaker1",
		"Decoration_stand_speaker1", "Decoration_Statue1", "Decoration_Statue2", "Decoration_FlowerPot2"};
	/// <summary>
	/// Index i is tag 201+i and row i of foodEffects, so both must keep the same order. Water is
	/// last, at tag 211, and cake and ice cream are not listed.
	/// </summary>
	static readonly string[] foodKeys = {"Banana", "Broccoli", "Burger", "Chicken", "EnergyDrink", "FatBurnerPills",
		"MuscleBoosterPills", "Pizza", "Steak", "ProteinShake", "Water"};
	/// <summary>
	/// Index i is tag 301+i: Chinups, at index 2, is tag 303. Keys must match the dictionary keys
	/// and the Resources names in useItem.
	/// </summary>
	static readonly string[] equipmentKeys = {"BenchPress", "Cycle", "Chinups", "Situps", "Dumbell", "LegPress",
		"ShoulderPress", "Squats", "Threadmill", "PunchBag"};
	// What eating one food does to energy, fat, muscle, XP and hunger, in the order of foodKeys. Each
	// stat stays within 0 to 100; XP past 100 raises the level (addXP).
	static readonly int[,] foodEffects = {
		{10, 5, 0, 5, 10}, {10, 5, 0, 5, 10}, {10, 5, 0, 5, 10}, {10, 5, 0, 5, 10}, {20, 0, 0, 5, 0}, {0, -10, 0, 5, 0},
		{0, 0, 10, 5, 0}, {10, 5, 0, 5, 10}, {10, 5, 0, 5, 10}, {10, 0, 10, 5, 10}, {5, 0, 0, 0, 0}};

	// Sends a state to the store button with that tag among the buttons under the scroll area.
	void changeStateOfStoreButton(string scrollArea, int tag, string state){
		// Find sees only active objects, and GetComponentsInChildren without an argument skips
		// inactive buttons. The scroll area must therefore be open, and a hidden button is left
		// unchanged. Every button with the tag gets the message.
		foreach(BuyButtonid button in GameObject.Find(scrollArea).GetComponentsInChildren<BuyButtonid>()){
			if(button.id == tag){
				button.SendMessage("changeState", state);
			}
		}
	}
	void changeStateOfDecorationOnStore(string key){
		// The tag is 101 plus the key's index. "Decoration_TV", at index 4, gives 105. A key not
		// in the array gives IndexOf -1, so tag 100, which buyItem does not sell.
		changeStateOfStoreButton("DecoScrollableArea", 101 + Array.IndexOf(decorationKeys, key), (string)gameManagerRef.availableDecorations[key]);
	}
	void callBuyButtonInEquipmentToChangeState(string key){
		changeStateOfStoreButton("EquipScrollableArea", 301 + Array.IndexOf(equipmentKeys, key), (string)gameManagerRef.availableEquipments[key]);
	}
	void changeSteteOfCharactersOnStore(){
		foreach(string character in gameManagerRef.availableCharacters){
			// The number is parsed from after the prefix: "Character12" gives 412. Male and female
			// characters are all looked for under AvatarMaleScrollableArea.
			changeStateOfStoreButton("AvatarMaleScrollableArea", 400 + int.Parse(character.Substring("Character".Length)), "Purchased");
		}
	}
	// Adds change to the count of that food and returns the count. Water has no count: it costs
	// nothing and, once taken from the store ("Unused"), never runs out.
	int changeFoodCount(string key, int change){
		// Each case adds change and returns the new count, so a change of 0 reads the count.
		// useItem reads first and only then passes -1, so a count never goes below 0 there.
		switch(key){
		case "Banana": return gameManagerRef.bananaCount += change;
		case "Broccoli": return gameManagerRef.broccoliCount += change;
		case "Burger": return gameManagerRef.burgerCount += change;
		case "Chicken": return gameManagerRef.chickenCount += change;
		case "EnergyDrink": return gameManagerRef.energyDrinkCount += change;
		case "FatBurnerPills": return gameManagerRef.fatBurnerPillCount += change;
		case "MuscleBoosterPills": return gameManagerRef.muscleBoosterPillCount += change;
		case "Pizza": return gameManagerRef.pizzaCount += change;
		case "Steak": return gameManagerRef.steakCount += change;
		case "ProteinShake": return gameManagerRef.proteinShakeCount += change;
		}
		// Any key not matched above, Water included, ends here and ignores change. It returns 1
		// while Water's entry is "Unused", else 0. Concatenating with "" turns the stored value
		// into a string before the comparison.
		if(gameManagerRef.availableFoodItems.ContainsKey("Water") && ("" + gameManagerRef.availableFoodItems["Water"]).CompareTo("Unused") == 0){
			return 1;
		}
		return 0;
	}
	// The fridge popup's button for that food: usable with its count while the player has one.
	void activateFoodItemOnFridge(string key){
		// Reading with a change of 0 leaves the count as it was.
		int count = changeFoodCount(key, 0);
		foreach(BuyButtonid button in GameObject.Find("popupScrollableArea").GetComponentsInChildren<BuyButtonid>()){
			// The button tag is 201 plus the food's index: "Pizza", at index 7, is 208.
			if(button.id == 201 + Array.IndexOf(foodKeys, key)){
				// The state and the Count label are set together. A count of 0 turns the button to
				// Used and shows "0", and Water shows 1 while it is stocked.
				button.SendMessage("changeState", count > 0 ? "Unused" : "Used");
				button.transform.FindChild("Count").GetComponent<tk2dTextMesh>().text = "" + count;
			}
		}
	}
	/// <summary>
	/// Refreshes all eleven fridge buttons from the current counters, in foodKeys order.
	/// popupScrollableArea must be active for Find to reach them.
	/// </summary>
	void activateFoodItemsOnFridgeInitially(){
		foreach(string key in foodKeys){
			activateFoodItemOnFridge(key);
		}
	}
	/// <summary>
	/// Clamps the result to 0-100. An energy of 95 plus 10 gives 100, and a fat of 5 minus 10 gives
	/// 0.
	/// </summary>
	int addToStat(int stat, int change){
		stat += change;
		if(stat > 100){
			stat = 100;
		}
		if(stat < 0){
			stat = 0;
		}
		return stat;
	}
	// XP runs from 0 to 100, as the HUD's bar shows it: a gain that reaches 100 raises the level by
	// one, XP keeps what is over 100, and the store is brought to the new level.
	void addXP(int change){
		// Only one level is gained per call: an XP of 98 plus 5 is 103, which becomes XP 3 and one
		// level up. Food gains of 5 never need more.
		gameManagerRef.PlayerXP += change;
		if(gameManagerRef.PlayerXP < 100){
			return;
		}
		gameManagerRef.PlayerXP -= 100;
		gameManagerRef.PlayerLevel++;
		// PlayerMaxLevel follows the level up, and checkEquipmentsForPlayerLevel runs after both
		// are set, so it sees the new level.
		gameManagerRef.PlayerMaxLevel = gameManagerRef.PlayerLevel;
		checkEquipmentsForPlayerLevel();
	}
	/// <summary>
	/// The "Use" of an owned item, by buyItem's tags (tag / 100 is the block). Equipment and
	/// decorations are placed: the new object becomes the player's current equipment, placed by
	/// the player's taps, and the shop closes. A food is eaten. A character becomes the figure,
	/// with no charge.
	/// </summary>
	void useItem(int tag){
		// The player object is looked up by name on each call and must be active, or the next line
		// throws.
		PlayerController playerController = GameObject.Find("PlayerObject").GetComponent<PlayerController>();
		switch(tag / 100){
		case 1:
			// An index outside the array, such as tag 112, throws. The Resources path must name an
			// existing prefab, or Instantiate gets null.
			string decoration = decorationKeys[tag - 101];
			playerController.currentEquipment = (GameObject)Instantiate(Resources.Load("Models/Decorations/" + decoration));
			playerController.isNewEquipmentFromStore = true;
			// "Used" is written before the button refresh, which reads this entry.
			// AddItemToCurrentList then records the placed item by its key.
			gameManagerRef.availableDecorations[decoration] = "Used";
			changeStateOfDecorationOnStore(decoration);
			AddItemToCurrentList(decoration);
			_code.closeallshopPages();
			break;
		case 2:
			string food = foodKeys[tag - 201];
			// Nothing happens with no stock. For Water the read gives 1 while it is stocked and
			// the -1 is ignored, so it can be used again and again.
			if(changeFoodCount(food, 0) > 0){
				changeFoodCount(food, -1);
				int i = tag - 201;
				// Rows are read by column: energy 0, fat 1, muscle 2, hunger 4, and XP 3 last
				// through addXP. A banana at energy 95 and hunger 92 gives energy 100, fat +5,
				// hunger 100 and XP +5.
				gameManagerRef.PlayerEnergy = addToStat(gameManagerRef.PlayerEnergy, foodEffects[i, 0]);
				gameManagerRef.PlayerFat = addToStat(gameManagerRef.PlayerFat, foodEffects[i, 1]);
				gameManagerRef.PlayerMuscle = addToStat(gameManagerRef.PlayerMuscle, foodEffects[i, 2]);
				gameManagerRef.PlayerHunger = addToStat(gameManagerRef.PlayerHunger, foodEffects[i, 4]);
				addXP(foodEffects[i, 3]);
				activateFoodItemOnFridge(food);
				// Eating during tutorial step 7 moves it to 8 and flags loadNextStep. At any other
				// step the tutorial is left as is.
				if(gameManagerRef.isInTutorialMode && gameManagerRef.tutorialStep == 7){
					gameManagerRef.tutorialStep++;
					gameManagerRef.loadNextStep = true;
				}
			}
			break;
		case 3:
			string equipment = equipmentKeys[tag - 301];
			playerController.currentEquipment = (GameObject)Instantiate(Resources.Load("Models/Equipments/" + equipment));
			playerController.isNewEquipmentFromStore = true;
			gameManagerRef.availableEquipments[equipment] = "Used";
			callBuyButtonInEquipmentToChangeState(equipment);
			AddItemToCurrentList(equipment);
			// The tutorial's step 3 (place the item) is up before the shop closes, which closes
			// the equipment page for it.
			if(gameManagerRef.isInTutorialMode && gameManagerRef.tutorialStep == 2){
				gameManagerRef.tutorialStep++;
				gameManagerRef.loadNextStep = true;
			}
			_code.closeallshopPages();
			break;
		case 4:
			// As buyItem sets them: 401-411 are male types 1-11, 412-418 female types 1-7.
			gameManagerRef.playerGender = tag <= 411 ? "Male" : "Female";
			gameManagerRef.PlayerType = tag <= 411 ? tag - 400 : tag - 411;
			playerController.createPlayer();
			break;
		}
	}
	void enableShield(int seconds){
		// Stopping by string only stops coroutines started by string, which is why the start below
		// also uses the name. A new shield purchase therefore replaces the old countdown.
		StopCoroutine("EnableShieldButtons");
		StartCoroutine("EnableShieldButtons", seconds);
	}
	/// <summary>
	/// Counts the shield down each second in remainingShieldTime (which the save keeps);
	/// while it runs the bought shield's button (ShieldType) stays hidden, and when it has run out
	/// both shields are offered again. Gymworld's Start resumes it with the time left.
	/// </summary>
	IEnumerator EnableShieldButtons(int remainingTime){
		// A zero or negative time skips the loop and goes straight to showing both buttons.
		gameManagerRef.remainingShieldTime = remainingTime;
		if(remainingTime > 0){
			// With ShieldType 1, shield1's button is hidden and shield2's is shown, the same as
			// buyItem does. Reading PlayerPrefs here lets a countdown started elsewhere hide the
			// right one.
			shield1BuyButton.gameObject.SetActive(PlayerPrefs.GetInt("ShieldType") != 1);
			shield2BuyButton.gameObject.SetActive(PlayerPrefs.GetInt("ShieldType") != 2);
		}
		// The time left is worked out from a fixed end time, not by subtracting one each tick, so
		// late frames don't slow the count. Time.time is scaled game time, so the count follows
		// timeScale.
		float endTime = Time.time + remainingTime;
		while(gameManagerRef.remainingShieldTime > 0){
			yield return new WaitForSeconds(1);
			// Math.Ceiling keeps the count at 1 until the end time has truly passed. 0.3 seconds
			// left reads as 1, not 0.
			gameManagerRef.remainingShieldTime = (int)Math.Ceiling(endTime - Time.time);
		}
		gameManagerRef.remainingShieldTime = 0;
		shield1BuyButton.gameObject.SetActive(true);
		shield2BuyButton.gameObject.SetActive(true);
	}
	// After the wait the banana can be bought again, five more times.
	IEnumerator EnableBanana(float seconds){
		// The button comes back only after this wait, and only while this object keeps running the
		// coroutine.
		yield return new WaitForSeconds(seconds);
		bananaBuyBtn.gameObject.SetActive(true);
		bananaBuyDsbBtn.SetActive(false);
		bananaBuyCount = 0;
	}
	// The number of hits the guard soaks (10 a hit in BattlePoint): three.
	const int securityGuardCounter = 30;
	void activateSecurityGuard(bool isActive){
		// The object and the counter are always set together. false hides the guard and clears the
		// counter to 0.
		securityGuardObject.SetActive(isActive);
		gameManagerRef.isSecurityGuardPresent = isActive ? securityGuardCounter : 0;
	}
}
