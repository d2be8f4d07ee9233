/*
 * A Unity component that switches a shop button between display states by turning its direct
 * children named "Buy", "BuyLock" and "Use" on or off, and that passes buy and use requests
 * carrying its integer id to the scene object named "BaseFloor" through SendMessage. Start sets
 * the initial look from canbuy, and changeState later applies a named state. GroupId sets the id
 * that Buyitems and useItems send. Nothing in this class calls GroupId, changeState, Buyitems or
 * useItems, so something outside it must invoke them by name.
 */
using System;
using UnityEngine;

public class BuyButtonid : MonoBehaviour {
    /// <summary>
    /// Sent as the argument of both the "buyItem" and "useItem" messages, so it must be set, in the
    /// inspector or through GroupId, before either request is made.
    /// </summary>
    public int id;
    /// <summary>
    /// Read once in Start to pick the first look, then rewritten by almost every changeState call.
    /// </summary>
    public bool canbuy;
    /// <summary>
    /// Optional. The Unity bool test on it skips the call when it is unassigned or destroyed, so a
    /// button without one still works.
    /// </summary>
    public GameObject lockMsg;
    void Start() {
	
        // When canbuy is false Start changes nothing, and the children keep whatever active state
        // the scene gave them.
        if (canbuy == true) {
            // Iterating a Transform visits only direct children, so a "Buy" or "BuyLock" object
            // nested deeper is never touched.
            foreach (Transform childObject in this.gameObject.transform) {
                if (childObject.gameObject.name.CompareTo("Buy") == 0) {
                    childObject.gameObject.SetActive(true);
                }
                else if (childObject.gameObject.name.CompareTo("BuyLock") == 0) {
                    childObject.gameObject.SetActive(false);
                }
            }
        }
    }
	

    // Update is called once per frame
    void Update() {
	
    }

    void GroupId(int idno) {
        id = idno;
    }
	
     
    void changeState(string state) {
        // Runs before the state is checked, on every call. With an unknown state string only this
        // block applies, so canbuy ends true. Because state is first dereferenced after this
        // block, a null state throws NullReferenceException after this block has already changed
        // canbuy.
        if (canbuy != true) {
            canbuy = true;
            foreach (Transform childObject in this.gameObject.transform) {
                if (childObject.gameObject.name.CompareTo("Buy") == 0) {
                    childObject.gameObject.SetActive(true);
                }
                else if (childObject.gameObject.name.CompareTo("BuyLock") == 0) {
                    childObject.gameObject.SetActive(false);
                }
            }
        }
	    
        // "Unused" leaves canbuy as the block above set it, true, and shows only "Use".
        if (state.CompareTo("Unused") == 0) {
            print("display unused button");
           
            foreach (Transform childObject in this.gameObject.transform) {
                if (childObject.gameObject.name.CompareTo("Use") == 0) {
                    childObject.gameObject.SetActive(true);
                }
                else if (childObject.gameObject.name.CompareTo("Buy") == 0) {
                    childObject.gameObject.SetActive(false);
                    print("display used button");
                }
                else if (childObject.gameObject.name.CompareTo("BuyLock") == 0) {
                    childObject.gameObject.SetActive(false);
                }
            }
        }
	    

        // The blocks are separate ifs, but the state strings differ, so at most one matches. For
        // example, with canbuy false and state "Purchased", the first block sets canbuy true,
        // shows "Buy" and hides "BuyLock". The "Purchased" block then hides "Buy" and "BuyLock",
        // shows "Use" and sets canbuy false.
        if (state.CompareTo("Used") == 0) {
		canbuy = false;
            print("changing equipment " + this.gameObject.name);
		
            foreach (Transform childObject in this.gameObject.transform) {
                if (childObject.gameObject.name.CompareTo("Buy") == 0) {
                    childObject.gameObject.SetActive(false);
                }
                else if (childObject.gameObject.name.CompareTo("BuyLock") == 0) {
                    childObject.gameObject.SetActive(true);
                    // "Used" shows the lock child but hides lockMsg, while "Locked" below shows
                    // it. This flag is the only difference between the two states.
                    if (lockMsg) {
                        lockMsg.SetActive(false);
                    }
                 
                }
                else if (childObject.gameObject.name.CompareTo("Use") == 0) {
                    childObject.gameObject.SetActive(false);
                }

                
            }
	       
        }
	    
        if (state.CompareTo("Available") == 0) {
            canbuy = false;
            print("changing equipment Available" + this.gameObject.name);
		
            foreach (Transform childObject in this.gameObject.transform) {
                if (childObject.gameObject.name.CompareTo("Buy") == 0) {
                    childObject.gameObject.SetActive(true);
                }
                else if (childObject.gameObject.name.CompareTo("BuyLock") == 0) {
                    childObject.gameObject.SetActive(false);
                   
                }
                else if (childObject.gameObject.name.CompareTo("Use") == 0) {
                    childObject.gameObject.SetActive(false);
                }
                
            }
	       
        }

        if (state.CompareTo("Purchased") == 0) {
            canbuy = false;
            print("changing equipment " + this.gameObject.name);
		
            foreach (Transform childObject in this.gameObject.transform) {
                if (childObject.gameObject.name.CompareTo("Buy") == 0) {
                    childObject.gameObject.SetActive(false);
                }
                else if (childObject.gameObject.name.CompareTo("BuyLock") == 0) {
                    childObject.gameObject.SetActive(false);

                }
                else if (childObject.gameObject.name.CompareTo("Use") == 0) {
                    childObject.gameObject.SetActive(true);
                }
                
            }
	       
        }

        if (state.CompareTo("Locked") == 0) {
            canbuy = false;
            print("changing equipment " + this.gameObject.name);
		
            foreach (Transform childObject in this.gameObject.transform) {
                if (childObject.gameObject.name.CompareTo("Buy") == 0) {
                    childObject.gameObject.SetActive(false);
                }
                else if (childObject.gameObject.name.CompareTo("BuyLock") == 0) {
                    childObject.gameObject.SetActive(true);
                    if (lockMsg) {
                        lockMsg.SetActive(true);
                    }
                }
                else if (childObject.gameObject.name.CompareTo("Use") == 0) {
                    childObject.gameObject.SetActive(false);
                }
                
            }
	       
        }
       
        // Unlike "Locked", "Lock" leaves "Use" and lockMsg untouched, so they keep whatever state
        // an earlier call gave them.
        if (state.CompareTo("Lock") == 0) {
            canbuy = false;
            print("changing equipment " + this.gameObject.name);
		
            foreach (Transform childObject in this.gameObject.transform) {
                if (childObject.gameObject.name.CompareTo("Buy") == 0) {
                    childObject.gameObject.SetActive(false);
                }
                else if (childObject.gameObject.name.CompareTo("BuyLock") == 0) {
                    childObject.gameObject.SetActive(true);
                }
            }
	       
        }

        // "Unlock" also leaves "Use" as it was. Only "Buy", "BuyLock" and canbuy change.
        if (state.CompareTo("Unlock") == 0) {
            canbuy = true;
            print("changing equipment " + this.gameObject.name);

            foreach (Transform childObject in this.gameObject.transform) {
                if (childObject.gameObject.name.CompareTo("Buy") == 0) {
                    childObject.gameObject.SetActive(true);
                }
                else if (childObject.gameObject.name.CompareTo("BuyLock") == 0) {
                    childObject.gameObject.SetActive(false);
                }
            }

        }
      



    }
    void Buyitems() {
        Debug.Log("idnum " + id);
        // GameObject.Find returns only an active object with this exact name. If there is none,
        // gwObj is null and the next line throws NullReferenceException. If the object has no
        // buyItem method, SendMessage logs an error by default.
        GameObject gwObj = GameObject.Find("BaseFloor");
        gwObj.SendMessage("buyItem", id);
    }
    void useItems() {
        Debug.Log("idnum " + id);
        // The same lookup as in Buyitems, but it sends "useItem". Both rely on the receiver
        // accepting the id as an int argument.
        GameObject gwObj = GameObject.Find("BaseFloor");
        gwObj.SendMessage("useItem", id);
    }

    void displayUse(int id) {
    
    
    
    
    }

    /// <summary>
    /// Nested in BuyButtonid, so other code refers to it as BuyButtonid.ShopItemTags. Values are
    /// grouped in blocks of one hundred by category, so integer division by 100 gives the group:
    /// kSteak = 209 gives 2 (food), and kAvatar16 = 416 gives 4 (avatars).
    /// </summary>
    public enum ShopItemTags {
        // Coins
        k220Coins = 1,
        k500Coins = 2,
        k1100Coins = 3,
        k2500Coins = 4,

        // Music
       
        kDJBooth1 = 101,
        kDJBooth2 = 102,
        kLightStand1 = 103,
        kLightStand2 = 104,
        kLightStand3 = 105,
        kLightStand4 = 106,
        kSpeaker1 = 107,
        kSpeaker2 = 108,
        kStatue1 = 109,
        kStatue2 = 110,
        kSpeaker3 = 111,

        // Food
        kBananaItem = 201,
        kBroccoli = 202,
        kBurger = 203,
        kChicken = 204,
        kEnergyDrink = 205,
        kFatBurner = 206,
        kMuscleBooster = 207,
        kPizza = 208,
        kSteak = 209,
        kProteinShake = 210,
        kWater = 211,

        // Equipment
        kBenchPress = 301,
        kBycycle = 302,
        kChinups = 303,
        kSitups = 304,
        kDumbell = 305,
        kLegpress = 306,
        kShoulderPress = 307,
        kSquats = 308,
        kThreadMill = 309,
        kFridge = 310,

        // Avatars
        kAvatar1 = 401,
        kAvatar2 = 402,
        kAvatar3 = 403,
        kAvatar4 = 404,
        kAvatar5 = 405,
        kAvatar6 = 406,
        kAvatar7 = 407,
        kAvatar8 = 408,
        kAvatar9 = 409,
        kAvatar10 = 410,
        kAvatar11 = 411,
        kAvatar12 = 412,
        kAvatar13 = 413,
        kAvatar14 = 414,
        kAvatar15 = 415,
        kAvatar16 = 416,

        // Bundle
        kCake = 501,
        kIceCream = 502,
        kSecurityGuard1 = 503,
        kSecurityGuard2 = 504,

        // Bundle information tags
        kCakeInfo = 601,
        kIceCreamInfo = 602,
        kSecurityGuard1Info = 603,
        kSecurityGuard2Info = 604,
    }
    
}
