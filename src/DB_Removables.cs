/*
 * Lets a user with the right level hide or restore up to ten scene objects through server
 * requests. Keypad keys 0 to 9 in Update are gated by CheckRights, which uses the level code read
 * one second after Start. Each allowed key sends either a suppress request or a reinstall request;
 * key 0 sends a reinstall with code "00". Server replies "ElLi", "Supp", "ReIn" and "All1" then
 * switch the objects in removables on or off and keep the BitArray tab in step with them. Element
 * code "01" maps to index 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using Sfs2X.Util;
using Sfs2X.Requests;
using Sfs2X.Logging;



public class DB_Removables : MonoBehaviour {
	private string loginErrorMessage = string.Empty;
    
    /// <summary>
    /// Static, so the value is shared by every instance. It is empty until GetRights runs, and
    /// CheckRights refuses every key while it is empty.
    /// </summary>
    private static string levelCod = string.Empty;
	public GameObject [] removables;

	private SmartFox smartFox;

    /// <summary>
    /// One flag per removables element, where true means shown; index i stands for element code
    /// i+1.
    /// </summary>
    private BitArray tab;

    public bool debug = true;

    private bool joinRoomOk = false;

    /// <summary>
    /// These are fields, not locals, so each key press overwrites them.
    /// </summary>
    private string typeRemov;
    private int index;
    
        void Awake()
		{

			if (SFS2X_Connection.IsInitialized){
				smartFox = SFS2X_Connection.Connection;
			}
			else {
				smartFox = new SmartFox();
			}

			SubscribeEvents();
            // Sized from removables in Awake, so the array must be assigned before Awake runs. All
            // flags start as shown.
            tab = new BitArray(removables.Length);
        
            for (int i = 0; i < tab.Length; i++ ) {
                tab[i] = true; 
            }
		}

		private void SubscribeEvents()
		{
			smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		}

		private void UnSubscribeEvents()
		{
			smartFox.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		}



		
		// Use this for initialization
	void Start () {

        // Waits one second before reading StaticSwitches.levelCode; until then, every key is
        // refused.
        StartCoroutine(GetRights(1));


	}

    IEnumerator GetRights(float delay)
	{	
		yield return new WaitForSeconds(delay);

		levelCod = StaticSwitches.levelCode;
	}
	
	// Update is called once per frame
	void Update () {
    
       // Keypad keys use Unity's bracketed names. Each key has its own right code; for example,
       // keypad 3 checks "93".
       if (Input.GetKeyDown("[0]") && EnterKeyFree() && CheckRights("90")) {

            typeRemov = "00";
            ReinstallOneOrAllRemovable(typeRemov);
        }

        if ( Input.GetKeyDown("[1]") && EnterKeyFree() && CheckRights("91")) {

            Debug.Log("suis dans removables avec [1]");

            typeRemov = "01";
            // Index equals the key digit; InitiateRemovable takes the flag of element index - 1.
            index = Int32.Parse(typeRemov);

            InitiateRemovable(typeRemov, index);

        }

        if (Input.GetKeyDown("[2]") && EnterKeyFree() && CheckRights("92")) {

            typeRemov = "02";
            index = Int32.Parse(typeRemov);

            InitiateRemovable(typeRemov, index);

        }

        if (Input.GetKeyDown("[3]") && EnterKeyFree() && CheckRights("93")) {

            typeRemov = "03";
            index = Int32.Parse(typeRemov);

            InitiateRemovable(typeRemov, index);

        }

        if (Input.GetKeyDown("[4]") && EnterKeyFree() && CheckRights("94")) {

            typeRemov = "04";
            index = Int32.Parse(typeRemov);

        }

        if (Input.GetKeyDown("[5]") && EnterKeyFree() && CheckRights("95")) {

            typeRemov = "05";
            index = Int32.Parse(typeRemov);

            InitiateRemovable(typeRemov, index);

        }

        if (Input.GetKeyDown("[6]") && EnterKeyFree() && CheckRights("96")) {

            typeRemov = "06";
            index = Int32.Parse(typeRemov);

            InitiateRemovable(typeRemov, index);

        }

        if (Input.GetKeyDown("[7]") && EnterKeyFree() && CheckRights("97")) {

            typeRemov = "07";
            index = Int32.Parse(typeRemov);

            InitiateRemovable(typeRemov, index);

        }

        if (Input.GetKeyDown("[8]") && EnterKeyFree() && CheckRights("98")) {

            typeRemov = "08";
            index = Int32.Parse(typeRemov);

            InitiateRemovable(typeRemov, index);

        }

        if (Input.GetKeyDown("[9]") && EnterKeyFree() && CheckRights("99")) {

            typeRemov = "09";
            index = Int32.Parse(typeRemov);

            InitiateRemovable(typeRemov, index);

        }

    }




    /// <summary>
    /// Picks one spell list by level code: "111111" uses the GM list, any code containing "01Reg"
    /// uses the RC list, "123456" uses the Lambda list, and any other code grants nothing. The
    /// spell must equal an entry exactly. For example, level "x01Reg" with spell "91" is allowed
    /// only if Rights.spellArrayRC holds "91".
    /// </summary>
    private bool CheckRights(string spell) {

        bool raf = false;
        string myRights;

        string [] gmTab = Rights.spellArrayGM;
        string [] rcTab = Rights.spellArrayRC;
        string [] nwTab = Rights.spellArrayLambda;

        if (EnterKeyFree()) {

        if (levelCod.Contains("01Reg")){
            myRights = "01Reg";
        }
        else {
            myRights = levelCod;
        }


        switch(myRights) {

            case "111111":
                for (int i = 0; i < gmTab.Length; i++) {
                    if (spell == gmTab[i]) {
                        raf = true;
                        return raf;
                    } 
                }

            break;

            case "01Reg":
                for (int i = 0; i < rcTab.Length; i++) {
                    if (rcTab[i] == spell) {
                        raf = true;
                        return raf;
                    }
                }
            break;

            case "123456":
                for (int i = 0; i < nwTab.Length; i++) {
                    if (nwTab[i] == spell) {
                        raf = true;
                        return raf;
                    }
                }

            break;

            default:
            break;
        }

        } else return raf;

        return raf;

    }



    // VOICI LA FONCTION QUI VA INITIER LES SUPPRESSIONS OU RESTAURATIONS D'ELEMENTS
    private void InitiateRemovable(string element, int item)
    {

       // The local flag decides hide or restore; it flips before the server confirms, and every
       // hide or restore the server reports sets it again. Code "01" is element and flag 0.
       if (tab[item - 1]) {
            
            // item must lie from 1 to the length of tab; item 0, or any value above the length,
            // makes the BitArray index throw.
            SuppressOneRemovable(element);

            tab[item - 1] = false;
            print(tab[item - 1] + ", index = " + item + ", element = " + element);
            

        } else {
            
            ReinstallOneOrAllRemovable(element);
        
            tab[item - 1] = true;
            print(tab[item - 1]);

        }

    }



    // THE ENTER KEY IS ALWAYS REPORTED AS FREE
    private bool EnterKeyFree()
    {
            return true;
    }

    
// SUPPRESS ONE REMOVABLE
    private void SuppressOneRemovable(string remov) {

        // A suppression sends presence 0 with the command "SupR"; the reinstall below sends
        // presence 1 with "InsR".
        int presence = 0;

        SFSObject sfsObject = new SFSObject();
            sfsObject.PutUtfString("cmd", "Sup");
            sfsObject.PutUtfString("remov", remov);
            sfsObject.PutInt("presence", presence);
        
        smartFox.Send( new ExtensionRequest("SupR", sfsObject) );
    }

// REINSTALL ONE OR ALL REMOVABLES
    private void ReinstallOneOrAllRemovable(string remov) {

        int presence = 1;

        SFSObject sfsObject = new SFSObject();
            sfsObject.PutUtfString("cmd", "Ins");
            sfsObject.PutUtfString("remov", remov);
            sfsObject.PutInt("presence", presence);
        
        smartFox.Send( new ExtensionRequest("InsR", sfsObject) );
    }



// -------------------- FIN FCT. ENVOI ---------------------- //

// -------------------- FCT. DE RECEPTION ------------------- //

		
        // CETTE FONCTION RECOIT LES INFO D'UNE SOURCE EXTERIEURE
        private void OnExtensionResponse(BaseEvent evt)
		{
            // Every reply here must carry "cmd" and "params". Unknown commands fall through, since
            // the other components in this document receive the same replies.
            string cmd = (string)evt.Params["cmd"];
            
            var dataObject =  (SFSObject)evt.Params["params"];
            
            switch (cmd)
            {
                // "ElLi" and "Supp" are handled the same way: the element the reply names is
                // hidden.
                case "ElLi":

                string removElement = dataObject.GetUtfString("remov");
                SuppressItem(removElement);

                break;


                case "Supp":

                string removElem = dataObject.GetUtfString("remov");
                SuppressItem(removElem);

                break;


                case "ReIn":

                string removElem0 = dataObject.GetUtfString("remov");
                ReinstallItem(removElem0);

                break;

                // Shows every non-null element and sets its flag, whatever its earlier state.
                case "All1":
                SetAllElementsToOne();

                break;

            }

        }


        private void SuppressItem(string removElement) {

            // The flag is set first, from the parsed code; for example, "07" parses to 7 and
            // clears tab[6]. A non-numeric code throws here before any object changes. A code past
            // "10" changes only the flag, and only if tab is long enough. Codes up to "10" need
            // that many elements in removables.
            tab[Int32.Parse(removElement) - 1] = false;
            switch (removElement) {
                case "01":

                // Code "01" maps to array index 0, as it does to tab index 0.
                removables[0].SetActive(false);

                break;


                case "02":

                removables[1].SetActive(false);

                break;
                

                case "03":
                
                removables[2].SetActive(false);
                break;


                case "04":
               
               removables[3].SetActive(false);
                break;


                case "05":
               
               removables[4].SetActive(false);
                break;


                case "06":
               
               removables[5].SetActive(false);
                break;


                case "07":
               
               removables[6].SetActive(false);
                break;


                case "08":
               
               removables[7].SetActive(false);
                break;


                case "09":
               
               removables[8].SetActive(false);
                break;


                case "10":
               
               removables[9].SetActive(false);
                break;
            }
        }


        private void ReinstallItem(string removElem) {

            // Same parse and index rule as SuppressItem, but it sets the flag and activates the
            // object.
            tab[Int32.Parse(removElem) - 1] = true;
            switch (removElem) {

            
                case "01":

                 removables[0].SetActive(true);

                break;


                case "02":

                 removables[1].SetActive(true);

                break;

                case "03":

                removables[2].SetActive(true);

                break;

                case "04":

                removables[3].SetActive(true);

                break;

                case "05":

                removables[4].SetActive(true);

                break;

                case "06":

                removables[5].SetActive(true);

                break;


                case "07":

                removables[6].SetActive(true);

                break;

                case "08":

                removables[7].SetActive(true);

                break;

                case "09":

                removables[8].SetActive(true);

                break;

                case "10":

                removables[9].SetActive(true);

                break;
            }
        }





        private void SetAllElementsToOne() {

            for (int i = 0; i < removables.Length; i++) {
                 
                 // Null slots are skipped and keep their flag, so tab can stay false for them.
                 if (removables[i] != null) {
                     removables[i].SetActive(true);
                     tab[i] = true;
                 }
                        
            }
        }







		// ------------------------ FIN FCT. EXT_RESP. --------------------------- //

		void OnApplicationQuit()
		{
			// Removes the listener so the connection, which may outlive this scene, stops calling
			// this component.
			UnSubscribeEvents();
		}

		// Must un-register listeners here too, or scene changes will trigger duplicate listener registration
		void OnDestroy()
		{
			UnSubscribeEvents();
		}

        
		
		
		

}
