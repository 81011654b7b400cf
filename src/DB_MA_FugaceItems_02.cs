/*
 * Turns key presses into networked effect items and mirrors every player's items in the scene
 * through SmartFox extension requests. Update reads the pressed key and the held modifiers and
 * maps them to a numeric code. It checks that code against the rights list for the current level,
 * then calls InitiateEffect, which flips that code's bit in tab and sends either an AdIt (create)
 * or a DlIt (delete) request, spawning nothing locally. Server replies reach OnExtensionResponse,
 * which routes It, DIt and ItLi records through CreateItem or StartRemoteEffect to the GenerateNN
 * method of that code. That method instantiates the emitter prefab stamped with its owner, or has
 * StopOneSpell destroy the owner's matching objects.
 */
using UnityEngine;
using System.Collections;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using Hashtable = System.Collections.Hashtable;
using MA_SpellOwner = MA_ShuttleOwner;


/// <summary>
/// The component must end up under the LocalPlayer hierarchy, because the one-time gtIt request in
/// Update waits for that parent link. The numbered emitter fields must be filled in the Inspector
/// before any code is triggered or received.
/// </summary>
public class DB_MA_FugaceItems_02 : MonoBehaviour

{
	// --------------------------------------
	public GameObject emitter01;
	public GameObject emitter02;
	public GameObject emitter03;
	public GameObject emitter04;
	public GameObject emitter05;
	public GameObject emitter06;
	public GameObject emitter07;
	public GameObject emitter08;
	public GameObject emitter09;
	public GameObject emitter10;
	public GameObject emitter11;
	public GameObject emitter12;
	public GameObject emitter13;
	public GameObject emitter14;
	public GameObject emitter15;
	public GameObject emitter16;
	/// <summary>
	/// First of the right shift + digit codes: digits 1 to 9 give 21 to 29 and 0 gives 30, so the
	/// code is 20 plus the digit, with 0 counting as ten.
	/// </summary>
	public GameObject emitter21;
	public GameObject emitter22;
	public GameObject emitter23;
	public GameObject emitter24;
	public GameObject emitter25;
	public GameObject emitter26;
	public GameObject emitter27;
	public GameObject emitter28;
	public GameObject emitter29;
	public GameObject emitter30;
	/// <summary>
	/// Left alt + digit codes start here: left alt + 1 gives 31 and left alt + 9 gives 39. No left
	/// alt + 0 entry exists in Update.
	/// </summary>
	public GameObject emitter31;
	public GameObject emitter32;
	public GameObject emitter33;
	public GameObject emitter34;
	public GameObject emitter35;
	public GameObject emitter36;
	public GameObject emitter37;
	public GameObject emitter38;
	public GameObject emitter39;
	/// <summary>
	/// Code 40 is the only one bound to the down arrow (down + 0).
	/// </summary>
	public GameObject emitter40;
	/// <summary>
	/// Up arrow + digit codes: up + 1 to up + 8 give 41 to 48, and up + 0 gives 50. Code 49 uses
	/// right alt + 9 instead of the up arrow.
	/// </summary>
	public GameObject emitter41;
	public GameObject emitter42;
	public GameObject emitter43;
	public GameObject emitter44;
	public GameObject emitter45;
	public GameObject emitter46;
	public GameObject emitter47;
	public GameObject emitter48;
	/// <summary>
	/// Code 49 is bound to right alt + 9, the only key pairing that uses right alt.
	/// </summary>
	public GameObject emitter49;
	public GameObject emitter50;
	/// <summary>
	/// Codes 51 to 65 are right shift plus the letters of 01 to 15, so most are the plain code plus
	/// 50. G and L swap places: G gives 07 and 58, and L gives 08 and 57.
	/// </summary>
	public GameObject emitter51;
	public GameObject emitter52;
	public GameObject emitter53;
	public GameObject emitter54;
	public GameObject emitter55;
	public GameObject emitter56;
	public GameObject emitter57;
	public GameObject emitter58;
	public GameObject emitter59;
	public GameObject emitter60;
	public GameObject emitter61;
	public GameObject emitter62;
	public GameObject emitter63;
	public GameObject emitter64;
	public GameObject emitter65;
	/// <summary>
	/// Codes 80 to 89 are bare digits with their pairing modifiers released. The exception is 82,
	/// which needs right shift and left alt together with 2.
	/// </summary>
	public GameObject emitter80;
	public GameObject emitter81;
	public GameObject emitter82;
	public GameObject emitter83;
	public GameObject emitter84;
	public GameObject emitter85;
	public GameObject emitter86;
	public GameObject emitter87;
	public GameObject emitter88;
	public GameObject emitter89;
	/// <summary>
	/// Codes 90 to 93 have no key in Update and are reached only through server replies and stored
	/// ItLi records.
	/// </summary>
	public GameObject emitter90;
	public GameObject emitter91;
	public GameObject emitter92;
	public GameObject emitter93;
	/// <summary>
	/// Codes 94 to 99 are keypad 4 to 9, checked with no modifier test.
	/// </summary>
	public GameObject emitter94;
	public GameObject emitter95;
	public GameObject emitter96;
	public GameObject emitter97;
	public GameObject emitter98;
	public GameObject emitter99;
	/// <summary>
	/// Code 100 is left alt + R.
	/// </summary>
	public GameObject emitter100;
	/// <summary>
	/// Codes 101 to 112 share the single key left alt + B. The level code selects among them: level
	/// 01RegNN gives 100 + NN.
	/// </summary>
	public GameObject emitter101;
	public GameObject emitter102;
	public GameObject emitter103;
	public GameObject emitter104;
	public GameObject emitter105;
	public GameObject emitter106;
	public GameObject emitter107;
	public GameObject emitter108;
	public GameObject emitter109;
	public GameObject emitter110;
	public GameObject emitter111;
	public GameObject emitter112;
	/// <summary>
	/// Code 120 has no key in Update. Like 90-93, it is reached only from the server.
	/// </summary>
	public GameObject emitter120;
	/// <summary>
	/// Codes 121 to 132 share left alt + V and follow the same level rule as 101-112, with an
	/// offset of 120: level 01Reg05 gives 125.
	/// </summary>
	public GameObject emitter121;
	public GameObject emitter122;
	public GameObject emitter123;
	public GameObject emitter124;
	public GameObject emitter125;
	public GameObject emitter126;
	public GameObject emitter127;
	public GameObject emitter128;
	public GameObject emitter129;
	public GameObject emitter130;
	public GameObject emitter131;
	public GameObject emitter132;
	/// <summary>
	/// Code 140 is left alt + P and the highest code. Its bit, tab[140], is the last one a 141-bit
	/// table holds.
	/// </summary>
	public GameObject emitter140;
    //-------------

    public bool debug = false;
    /// <summary>
    /// Sets the length of tab, which is indexed directly by the code number. The value must stay
    /// above the highest code, 140. Awake reads it after Inspector values are applied, so a smaller
    /// Inspector value would make tab[140] throw ArgumentOutOfRangeException on left alt + P.
    /// </summary>
    public int NombreSupDeSpells = 141; // 141 : nb max de codes FugaceItems dans mysql
    /// <summary>
    /// The connection every request is sent on and every reply is received from. Awake chooses it,
    /// and the listener is attached to this same instance.
    /// </summary>
    SmartFox smartFox;
    /// <summary>
    /// One-shot flag, so the gtIt list request goes out a single time per component rather than on
    /// every frame.
    /// </summary>
    bool verified;
    /// <summary>
    /// The LocalPlayer object found in Start. Update compares this component's transform against it
    /// before requesting the item list.
    /// </summary>
    private GameObject father;
    /// <summary>
    /// Movement component on LocalPlayer. Only its enterKey flag is read here, through
    /// EnterKeyFree, to keep key presses typed into chat from triggering effects.
    /// </summary>
    MAv_UniversalMove_01 mavUnivMove;
    /// <summary>
    /// Code string of the most recent key press. InitiateEffect sends this field rather than its
    /// own effect parameter, so every caller must set it before the call.
    /// </summary>
    private string typeEffect;
    /// <summary>
    /// Holds the code as an int, so "07" becomes bit 7 and "140" becomes bit 140. Code strings and
    /// tab bits share the same numbers.
    /// </summary>
    private int index;       //ce qui va permettre de coordonner l'index du spellArray et du tab
    /// <summary>
    /// Bit N true means the next press of code N sends AdIt, and false means it sends DlIt. Bits
    /// only change through InitiateEffect and the bulk reset on Out or Cln for this player's own
    /// sid.
    /// </summary>
    System.Collections.BitArray tab;   //tableau de true & false , true : demande ON, false : demande OFF
    /// <summary>
    /// Static, so every instance of this component shares the level code copied in Start.
    /// CheckRights and the alt + B and alt + V switches read it.
    /// </summary>
    static string levelCod = string.Empty;
    static string spell = string.Empty;
    /// <summary>
    /// Pose sent with AdIt. Update refreshes x, y, z, u and w each frame the chat is closed. t and
    /// v are not assigned anywhere in this class, so they keep their default 0f.
    /// </summary>
    float x,y,z,t,u,v,w;

    static System.Collections.Generic.Dictionary
        <string, int>
        cu, cv, cw, cx;


    /// <summary>
    /// EXTENSION_RESPONSE is the only SmartFox event this component listens to. Every extension
    /// reply on the connection therefore passes through OnExtensionResponse.
    /// </summary>
    private void SubscribeEvents()
    {
        smartFox.AddEventListener(Sfs2X.Core.SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
    }
    /// <summary>
    /// Counterpart of SubscribeEvents, called from OnDestroy with the same handler so that the
    /// exact delegate added earlier is removed.
    /// </summary>
    private void UnSubscribeEvents()
    {
        smartFox.RemoveEventListener(Sfs2X.Core.SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
    }

    /// <summary>
    /// Runs before Start and before any request can be sent. The listener and the toggle table
    /// therefore exist before Update first fires.
    /// </summary>
    void Awake()
    {
        // Reusing the shared connection means requests go out on the session that already logged
        // in, and replies for this user come back to it.
        if (SFS2X_Connection.IsInitialized)
        {
            smartFox = SFS2X_Connection.Connection;
        }
        else
        {
            // Fallback when no shared connection has been set up. The listener then attaches to
            // this local instance, and requests sent on it are not on the shared session.
            smartFox = new SmartFox();
        }
        // Subscribing here, before Update can send gtIt, ensures the first ItLi replies are not
        // missed.
        SubscribeEvents();

        //----
        tab = new System.Collections.BitArray(NombreSupDeSpells);//initailisation à false
        // Every bit starts true, so the first press of any key is a create (AdIt) request.
        for (int ww = 0; ww < tab.Length; ww++)  //valable jusqu'à 255 spells
            tab[ww] = true;
    }


    /// <summary>
    /// Runs after Awake and before the first Update. Update depends on father and mavUnivMove
    /// being set here.
    /// </summary>
    void Start()
    {
        // GameObject.Find returns null when no object has the exact name LocalPlayer, and the
        // GetComponent calls on father would then throw. levelCod is copied once in Start, so a
        // level chosen later is not seen by CheckRights or the level switches.
        father = GameObject.Find("LocalPlayer");
        DB_DefineLocalPlayer_02 pStart = father.GetComponent<DB_DefineLocalPlayer_02>();

        //--- récupérer le level choisi (le offset est donné par rapport à !player prefabs)
        levelCod = StaticSwitches.levelCode;  
        // il doit être choisi à chosePlayerUI   
        //------------------
       
        mavUnivMove = father.GetComponent<MAv_UniversalMove_01>();
       
    }

    /// <summary>
    /// Adds a fixed prefix to each message so SmartFox debug lines can be picked out in the Unity
    /// console.
    /// </summary>
    public void OnDebugMessage(string message)
    {
        Debug.Log("[SFS DEBUG] " + message);
    }

   /// <summary>
   /// Returns true only when the chat is closed, the current level is one of three known kinds, and
   /// the code string appears in that kind's list. The lists come from the static Rights class, and
   /// entries are compared with string equality. The loops return on the first match, so duplicate
   /// entries in a list make no difference.
   /// </summary>
   bool CheckRights( string spell )
    {
        bool ret = false;
        string _level;
        // The three arrays are fetched on every call, so changes made to the Rights lists at run
        // time take effect on the next key press.
        string[] spellGM = Rights.spellArrayGM;
        string[] spellRC = Rights.spellArrayRC;
        string[] spellLambda = Rights.spellArrayLambda;

        // A press while chat is open is refused here as well as by the callers. CheckRights alone
        // therefore never grants a code during typing.
        if (EnterKeyFree())   //n'active pas si chat clavier tapé.
        {
            // Any level code containing 01Reg is folded into one class. For example, 01Reg07 and
            // 01Reg12 both check the RC list, although the alt + B and alt + V switches still use
            // the full level code.
            if(levelCod.Contains("01Reg"))
            {
                _level ="01Reg";
            }
            else
            {
                _level = levelCod;
            }
            
            // Exact match on the folded level: only 111111, 01Reg and 123456 are recognized, each
            // with its own list.
            switch (_level)
            {
                // Level 111111 checks codes against Rights.spellArrayGM.
                case "111111":
                    // Linear scan. A match returns true at once, and running off the end falls to
                    // the break and the final false.
                    for (int ig = 0; ig < spellGM.Length; ig++)
                    {
                        if (spell == spellGM[ig])
                        {
                            ret = true;
                            return ret;
                        }
                    }
                    break;

                // All 01Reg levels check against Rights.spellArrayRC.
                case "01Reg":
                    for (int ig = 0; ig < spellRC.Length; ig++)
                    {
                        if (spellRC [ig] == spell)
                        {
                            ret = true;
                            return ret;
                        }
                    }
                        break;

                // Level 123456 checks against Rights.spellArrayLambda.
                case "123456":
                    for (int ig = 0; ig < spellLambda.Length; ig++)
                    {
                        if (spellLambda [ig] == spell)
                        {
                            ret = true;
                            return ret;
                        }
                    }
                    break;

                // Any other level code grants nothing, so every key is refused on that level.
                default:
                    break;
            }
        }
        else
        {
            // The chat-open branch answers false before any list is read.
            return ret = false;
        }

        return ret;
    }
    

    /// <summary>
    /// mavUnivMove.enterKey is true while chat text is being typed. Letter and digit keys then
    /// belong to the chat, and no effect key fires.
    /// </summary>
    bool EnterKeyFree()
    {
        // mavUnivMove is set in Start. If LocalPlayer lacks MAv_UniversalMove_01, this read throws
        // and stops Update and CheckRights alike.
        return !mavUnivMove.enterKey;
    }


    /// <summary>
    /// Unity calls Update only after Start, so father and mavUnivMove are set by the time this
    /// runs. Each frame it captures the pose, sends gtIt once, then tests every key combination in
    /// turn. Nothing stops two blocks from firing in the same frame if their conditions overlap.
    /// </summary>
    void Update()
    {
        // While chat is open the whole body is skipped: the pose fields keep the last values
        // captured before typing began, and no key is tested.
        if (EnterKeyFree())
        {
            string rank = levelCod;
            //le x, y, z du fours est le x, y, z du parent du fours

            x = transform.position.x;
            // Position is read from this component's own transform, not from father, so the effect
            // is placed where this object stands.
            y = transform.position.y;
            z = transform.position.z;

            // These are quaternion components, not Euler angles. A pure 90° turn about the y axis
            // gives u ≈ 0.7071 and w ≈ 0.7071. Paired with t and v at 0, this is the turn sent to
            // the server.
            u = transform.rotation.y;
            w = transform.rotation.w;
            //--- les deux premières valeurs sont 0.00

            //On envoie une require d' info items du level choisi au serveur : 
            if (verified == false && transform.IsChildOf(father.transform))
            {
                    // Runs at most once per component, and only after this transform is father
                    // itself or below it at any depth (Transform.IsChildOf counts both). Each ItLi
                    // reply is handed to StartRemoteEffect.
                    GetItemsList();
                    // Set right after the request, so a missing or slow reply does not lead to a
                    // second gtIt.
                    verified = true;
            }

            //normalement, oK, la client recoit les infos du serveur qui va utiliser la methode StartRemoteSpell en lui transmettent
            //un Array dans le SFSArray fantomObj

            if ( ! StaticSwitches.hitWebScreen)
            {

                // Bare C gives code 01. Like every key check below, it is skipped while
                // StaticSwitches.hitWebScreen is set. Right shift is excluded so that right shift
                // + C reaches 51 alone, and held left alt also blocks it. GetKeyDown is true only
                // in the frame the key goes down, so holding C toggles once.
                if ( Input.GetKeyDown("c") && ! Input.GetKey("right shift")
                    && !Input.GetKey("left alt") && EnterKeyFree() && CheckRights("01"))
                {
                    // typeEffect and index are set together to the same number, one as the code
                    // string for the server and one as the bit in tab. Both must be set before
                    // InitiateEffect reads them.
                    typeEffect = "01";
                    index = 1;
                    InitiateEffect(typeEffect, index);
                }
                //-----------
                if ( Input.GetKeyDown("h") && ! Input.GetKey("right shift") && 
                     EnterKeyFree() && CheckRights("02"))
                {
                    // H without right shift gives 02, and right shift + H gives 52. Left alt is
                    // not tested for this letter.
                    typeEffect = "02";
                    index = 2;
                    InitiateEffect(typeEffect, index);
                  
                }//-----------
                // F gives 03. Right shift + F is 53, which is why right shift must be released
                // here.
                if ( Input.GetKeyDown("f") && ! Input.GetKey("right shift") && EnterKeyFree()
                    && CheckRights("03"))
                {
                    typeEffect = "03";
                    index = 3;
                    InitiateEffect(typeEffect, index);
                
                }//-----------
                // K gives 04, and its right shift partner is 54.
                if (Input.GetKeyDown("k") && !Input.GetKey("right shift") && EnterKeyFree()
                    && CheckRights("04"))
                {
                    typeEffect = "04";
                    index = 4;
                    InitiateEffect(typeEffect, index);
                  
                }//-----------
                // N gives 05, and right shift + N gives 55.
                if ( Input.GetKeyDown("n") && ! Input.GetKey("right shift") && EnterKeyFree()
                    && CheckRights("05"))
                {
                    typeEffect = "05";
                    index = 5;
                    InitiateEffect(typeEffect, index);
                 
                }//-----------
                // V gives 06. Left alt is excluded because left alt + V selects a level-bound code
                // from 121 to 132, and right shift because right shift + V is 56.
                if ( Input.GetKeyDown("v") && ! Input.GetKey("right shift")
                    && !Input.GetKey("left alt") && EnterKeyFree() && CheckRights("06"))
                {
                    typeEffect = "06";
                    index = 6;
                    InitiateEffect(typeEffect, index);
                   
                }//-----------
                // G gives 07, but its right shift partner is 58, not 57, because G and L swap
                // places in the 51-65 range.
                if ( Input.GetKeyDown("g") && ! Input.GetKey("right shift") && EnterKeyFree()
                    && CheckRights("07"))
                {
                    typeEffect = "07";
                    index = 7;
                    InitiateEffect(typeEffect, index);
                   
                }//-----------
                // L gives 08, and right shift + L gives 57, the swapped partner of G.
                if ( Input.GetKeyDown("l") && ! Input.GetKey("right shift") && EnterKeyFree()
                    && CheckRights("08"))
                {
                    typeEffect = "08";
                    index = 8;
                    InitiateEffect(typeEffect, index);
                 
                }//-----------
                // O gives 09, and right shift + O gives 59.
                if ( Input.GetKeyDown("o") && ! Input.GetKey("right shift") && EnterKeyFree()
                    && CheckRights("09"))
                {
                    typeEffect = "09";
                    index = 9;
                    InitiateEffect(typeEffect, index);
                   
                }//-----------
                // R gives 10. Left alt + R is 100 and right shift + R is 60, so both modifiers
                // must be released for this code.
                if ( Input.GetKeyDown("r") && ! Input.GetKey("right shift") &&
                    !Input.GetKey("left alt") && EnterKeyFree() && CheckRights("10"))
                {
                    typeEffect = "10";
                    index = 10;
                    InitiateEffect(typeEffect, index);
                    
                }//-----------
                // P gives 11. Left alt + P is 140 and right shift + P is 61, hence both
                // exclusions.
                if (Input.GetKeyDown("p") && !Input.GetKey("right shift") && !Input.GetKey("left alt")
                    && EnterKeyFree() && CheckRights("11"))
                {
                    typeEffect = "11";
                    index = 11;
                    InitiateEffect(typeEffect, index);
                   
                }//-----------
                // U gives 12, and right shift + U gives 62.
                if ( Input.GetKeyDown("u") && ! Input.GetKey("right shift") && EnterKeyFree()
                    && CheckRights("12"))
                {
                    typeEffect = "12";
                    index = 12;
                    InitiateEffect(typeEffect, index);
                
                }//-----------
                if ( Input.GetKeyDown("i") && ! Input.GetKey("right shift") && EnterKeyFree()
                    && CheckRights("13"))
                {
                    typeEffect = "13";
                    index = 13;
                    InitiateEffect(typeEffect, index);
                   
                }//-----------

                // J gives 14, and right shift + J gives 64.
                if ( Input.GetKeyDown("j") && ! Input.GetKey("right shift") && EnterKeyFree()
                    && CheckRights("14"))
                {
                    typeEffect = "14";
                    index = 14;
                    InitiateEffect(typeEffect, index);
                 
                }//-----------
                // Y gives 15, and right shift + Y gives 65, the last code of the shifted-letter
                // range.
                if ( Input.GetKeyDown("y") && ! Input.GetKey("right shift") && EnterKeyFree()
                    && CheckRights("15"))
                {
                    typeEffect = "15";
                    index = 15;
                    InitiateEffect(typeEffect, index);
                  
                }//-----------
                // B gives 16. Left alt + B picks a level-bound code from 101 to 112, so left alt
                // must be released. Right shift also blocks this code, although no right shift + B
                // code exists in this method.
                if ( Input.GetKeyDown("b") && ! Input.GetKey("right shift") &&
                    !Input.GetKey("left alt") && EnterKeyFree() && CheckRights("16"))
                {
                    typeEffect = "16";
                    index = 16;
                    InitiateEffect(typeEffect, index);
                   
                }//-------------------------
                // Right shift + 1 gives 21, the first code of the 20 + digit series.
                if ( Input.GetKeyDown("1") && Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("21"))
                {
                    typeEffect = "21";
                    index = 21;
                    InitiateEffect(typeEffect, index);
                 
                }//-----------
                // Right shift + 2 gives 22; with left alt as well it is 82.
                if ( Input.GetKeyDown("2") && Input.GetKey("right shift") && !Input.GetKey("left alt")
                    && EnterKeyFree() && CheckRights("22"))
                {
                    // The left alt exclusion on this condition lets right shift + left alt + 2
                    // reach only 82. Without it, 22 and 82 would both toggle in the same frame.
                    typeEffect = "22";
                    index = 22;
                    InitiateEffect(typeEffect, index);

                }//-----------
                // Right shift + 3 gives 23. Bare 3 (83) excludes right shift, so the two never
                // fire together.
                if ( Input.GetKeyDown("3") && Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("23"))
                {
                    typeEffect = "23";
                    index = 23;
                    InitiateEffect(typeEffect, index);
                   
                }//-----------
                // Right shift + 4 gives 24 (20 + 4). Bare 4 (84) excludes right shift for the same
                // reason as 83.
                if ( Input.GetKeyDown("4") && Input.GetKey("right shift") &&
                    EnterKeyFree() && CheckRights("24"))
                {
                    typeEffect = "24";
                    index = 24;
                    InitiateEffect(typeEffect, index);
                    
                }//-----------
                // Right shift + 5 gives 25.
                if ( Input.GetKeyDown("5") && Input.GetKey("right shift") &&
                    EnterKeyFree() && CheckRights("25"))
                {
                    typeEffect = "25";
                    index = 25;
                    InitiateEffect(typeEffect, index);
                  
                }//-------------------------
                // Right shift + 6 gives 26.
                if ( Input.GetKeyDown("6") && Input.GetKey("right shift") &&
                    EnterKeyFree() && CheckRights("26"))
                {
                    typeEffect = "26";
                    index = 26;
                    InitiateEffect(typeEffect, index);
                  
                }//-----------
                // Right shift + 7 gives 27.
                if ( Input.GetKeyDown("7") && Input.GetKey("right shift") &&
                    EnterKeyFree() && CheckRights("27"))
                {
                    typeEffect = "27";
                    index = 27;
                    InitiateEffect(typeEffect, index);
                  
                }//-----------
                // Right shift + 8 gives 28.
                if ( Input.GetKeyDown("8") && Input.GetKey("right shift") &&
                    EnterKeyFree() && CheckRights("28"))
                {
                    typeEffect = "28";
                    index = 28;
                    InitiateEffect(typeEffect, index);
                  
                }//-----------
                // Right shift + 9 gives 29. Bare 9 (89) excludes right shift, which keeps them
                // apart.
                if ( Input.GetKeyDown("9") && Input.GetKey("right shift") &&
                    EnterKeyFree() && CheckRights("29"))
                {
                    typeEffect = "29";
                    index = 29;
                    InitiateEffect(typeEffect, index);
                 
                }//-------------------------
                // Right shift + 0 gives 30, with 0 taken as the tenth digit. Bare 0 (80) excludes
                // right shift.
                if ( Input.GetKeyDown("0") && Input.GetKey("right shift") 
                    && EnterKeyFree() && CheckRights("30"))
                {
                    typeEffect = "30";
                    index = 30;
                    InitiateEffect(typeEffect, index);
                   
                }//-------------------------
                // Left alt + 1 gives 31, the first code of the 30 + digit series. Bare 1 (81)
                // excludes left alt.
                if ( Input.GetKeyDown("1") && Input.GetKey("left alt")
                    && EnterKeyFree() && CheckRights("31"))
                {
                    typeEffect = "31";
                    index = 31;
                    InitiateEffect(typeEffect, index);
                    
                }//-----------
                // Left alt + 2 gives 32; with right shift as well it is 82.
                if ( Input.GetKeyDown("2") && Input.GetKey("left alt") && !Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("32"))
                {
                    // Right shift must be released so that holding both modifiers with 2 reaches
                    // only 82, mirroring the exclusion on 22.
                    typeEffect = "32";
                    index = 32;
                    InitiateEffect(typeEffect, index);
                  
                }//-----------
                // Left alt + 3 gives 33. Bare 3 (83) excludes left alt.
                if ( Input.GetKeyDown("3") && Input.GetKey("left alt")
                    && EnterKeyFree() && CheckRights("33"))
                {
                    typeEffect = "33";
                    index = 33;
                    InitiateEffect(typeEffect, index);
                   
                }//-----------
                // Left alt + 4 gives 34.
                if ( Input.GetKeyDown("4") && Input.GetKey("left alt")
                    && EnterKeyFree() && CheckRights("34"))
                {
                    typeEffect = "34";
                    index = 34;
                    InitiateEffect(typeEffect, index);
                 
                }//-----------
                // Left alt + 5 gives 35.
                if ( Input.GetKeyDown("5") && Input.GetKey("left alt")
                    && EnterKeyFree() && CheckRights("35"))
                {
                    typeEffect = "35";
                    index = 35;
                    InitiateEffect(typeEffect, index);
                  
                }//-------------------------

                // Left alt + 6 gives 36.
                if ( Input.GetKeyDown("6") && Input.GetKey("left alt")
                    && EnterKeyFree() && CheckRights("36"))
                {
                    typeEffect = "36";
                    index = 36;
                    InitiateEffect(typeEffect, index); 
                }//-----------
                // Left alt + 7 gives 37.
                if ( Input.GetKeyDown("7") && Input.GetKey("left alt")
                    && EnterKeyFree() && CheckRights("37"))
                {
                    typeEffect = "37";
                    index = 37;
                    InitiateEffect(typeEffect, index);
                   
                }//-----------
                // Left alt + 8 gives 38.
                if ( Input.GetKeyDown("8") && Input.GetKey("left alt")
                    && EnterKeyFree() && CheckRights("38"))
                {
                    typeEffect = "38";
                    index = 38;
                    InitiateEffect(typeEffect, index);
                   
                }//-----------
                // Left alt + 9 gives 39. Right alt + 9 is the separate code 49, since Unity
                // reports left alt and right alt as different keys.
                if ( Input.GetKeyDown("9") && Input.GetKey("left alt")
                    && EnterKeyFree() && CheckRights("39"))
                {
                    typeEffect = "39";
                    index = 39;
                    InitiateEffect(typeEffect, index);
                   
                }//-------------------------
                // Down arrow + 0 gives 40. This is the only down-arrow pairing, and bare 0 and
                // bare 1 (80, 81) exclude down.
                if ( Input.GetKeyDown("0") && Input.GetKey("down")
                    && EnterKeyFree() && CheckRights("40"))
                {
                    typeEffect = "40";
                    index = 40;
                    InitiateEffect(typeEffect, index);
                  
                }//-----------
                // Up arrow held with a digit gives 41-48 for digits 1-8, and 50 for 0.
                if( Input.GetKeyDown("1") && Input.GetKey("up")
                    && EnterKeyFree() && CheckRights("41"))
                {
                    // Up + 1 gives 41. Bare 1 (81) excludes up, so the two do not both fire.
                    typeEffect = "41";
                    index = 41;
                    InitiateEffect(typeEffect, index);
                  
                }//-----------
                // Up + 2 gives 42.
                if ( Input.GetKeyDown("2") && Input.GetKey("up") &&
                    EnterKeyFree() && CheckRights("42"))
                {
                    // Up + 2 gives 42. Bare 2 has no code of its own, since 82 needs right shift
                    // and left alt.
                    typeEffect = "42";
                    index = 42;
                    InitiateEffect(typeEffect, index);
                    
                }//-----------
                // Up + 3 gives 43 (40 + digit). Bare 3 (83) excludes up.
                if ( Input.GetKeyDown("3") && Input.GetKey("up")
                    && EnterKeyFree() && CheckRights("43"))
                {
                    typeEffect = "43";
                    index = 43;
                    InitiateEffect(typeEffect, index);
                 
                }//-------------------------
                // Up + 4 gives 44.
                if ( Input.GetKeyDown("4") && Input.GetKey("up")
                    && EnterKeyFree() && CheckRights("44"))
                {
                    typeEffect = "44";
                    index = 44;
                    InitiateEffect(typeEffect, index);
                   
                }//-----------
                // Up + 5 gives 45.
                if ( Input.GetKeyDown("5") && Input.GetKey("up")
                    && EnterKeyFree() && CheckRights("45"))
                {
                    typeEffect = "45";
                    index = 45;
                    InitiateEffect(typeEffect, index);
                  
                }//-----------
                // Up + 6 gives 46.
                if ( Input.GetKeyDown("6") && Input.GetKey("up")
                    && EnterKeyFree() && CheckRights("46"))
                {
                    typeEffect = "46";
                    index = 46;
                    InitiateEffect(typeEffect, index);
                  
                }//-----------
                // Up + 7 gives 47.
                if ( Input.GetKeyDown("7") && Input.GetKey("up")
                    && EnterKeyFree() && CheckRights("47"))
                {
                    typeEffect = "47";
                    index = 47;
                    InitiateEffect(typeEffect, index);
                   
                }//-----------
                // Up + 8 gives 48, the last of the up + digit codes in sequence.
                if ( Input.GetKeyDown("8") && Input.GetKey("up")
                    && EnterKeyFree() && CheckRights("48"))
                {
                    typeEffect = "48";
                    index = 48;
                    InitiateEffect(typeEffect, index);
                   
                }//-------------------------
                // Code 49 leaves the up-arrow pattern and uses right alt + 9 instead, which is why
                // bare 9 (89) excludes right alt. Up + 9 has no code.
                if ( Input.GetKeyDown("9") && Input.GetKey("right alt")
                    && EnterKeyFree() && CheckRights("49"))
                {
                    typeEffect = "49";
                    index = 49;
                    InitiateEffect(typeEffect, index);
                   
                }//-----------
                // Up + 0 gives 50, closing the up-arrow series with 0 counted as ten.
                if ( Input.GetKeyDown("0") && Input.GetKey("up")
                    && EnterKeyFree() && CheckRights("50"))
                {
                    typeEffect = "50";
                    index = 50;
                    InitiateEffect(typeEffect, index);
                   
                }//-------------------------
                // Right shift + C gives 51, the shifted partner of 01. Left alt is not tested
                // here.
                if ( Input.GetKeyDown("c") && Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("51"))
                {
                    typeEffect = "51";
                    index = 51;
                    InitiateEffect(typeEffect, index);
                 
                }//-----------
                // Right shift + H gives 52.
                if ( Input.GetKeyDown("h") && Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("52"))
                {
                    typeEffect = "52";
                    index = 52;
                    InitiateEffect(typeEffect, index);
                   
                }//-----------
                // Right shift + F gives 53.
                if ( Input.GetKeyDown("f") && Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("53"))
                {
                    typeEffect = "53";
                    index = 53;
                    InitiateEffect(typeEffect, index);
                    
                }//-----------
                // Right shift + K gives 54.
                if ( Input.GetKeyDown("k") && Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("54"))
                {
                    typeEffect = "54";
                    index = 54;
                    InitiateEffect(typeEffect, index);
                 
                }//-----------
                // Right shift + N gives 55.
                if ( Input.GetKeyDown("n") && Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("55"))
                {
                    typeEffect = "55";
                    index = 55;
                    InitiateEffect(typeEffect, index);
                  
                }//-----------
                // Right shift + V gives 56.
                if ( Input.GetKeyDown("v") && Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("56"))
                {
                    typeEffect = "56";
                    index = 56;
                    InitiateEffect(typeEffect, index);
                   
                }//-----------
                // Right shift + L gives 57. Here L takes the slot that the pattern (08 + 50) would
                // give to G.
                if ( Input.GetKeyDown("l") && Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("57"))
                {
                    typeEffect = "57";
                    index = 57;
                    InitiateEffect(typeEffect, index);
                 
                }//-----------
                // Right shift + G gives 58, swapped with L.
                if ( Input.GetKeyDown("g") && Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("58"))
                {
                    typeEffect = "58";
                    index = 58;
                    InitiateEffect(typeEffect, index);
                   
                }//-------------------------
                // Right shift + O gives 59.
                if ( Input.GetKeyDown("o") && Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("59"))
                {
                    typeEffect = "59";
                    index = 59;
                    InitiateEffect(typeEffect, index);
                  
                }//-------------------------
                // Right shift + R gives 60.
                if ( Input.GetKeyDown("r") && Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("60"))
                {
                    typeEffect = "60";
                    index = 60;
                    InitiateEffect(typeEffect, index);
                  
                }//-----------
                // Right shift + P gives 61.
                if ( Input.GetKeyDown("p") && Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("61"))
                {
                    typeEffect = "61";
                    index = 61;
                    InitiateEffect(typeEffect, index);
                  
                }//-----------
                // Right shift + U gives 62.
                if ( Input.GetKeyDown("u") && Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("62"))
                {
                    typeEffect = "62";
                    index = 62;
                    InitiateEffect(typeEffect, index);
                   
                }//-------------------------
                if ( Input.GetKeyDown("i") && Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("63"))
                {
                    typeEffect = "63";
                    index = 63;
                    InitiateEffect(typeEffect, index);
                  
                }//-------------------------
                // Right shift + J gives 64.
                if ( Input.GetKeyDown("j") && Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("64"))
                {
                    typeEffect = "64";
                    index = 64;
                    InitiateEffect(typeEffect, index);
                   
                }//-------------------------
                // Right shift + Y gives 65, the highest shifted-letter code.
                if ( Input.GetKeyDown("y") && Input.GetKey("right shift")
                    && EnterKeyFree() && CheckRights("65"))
                {
                    typeEffect = "65";
                    index = 65;
                    InitiateEffect(typeEffect, index);
                  
                }//-------------------------
                // Bare 0 gives 80. Right shift, up and down each pair with 0 elsewhere (30, 50,
                // 40), so they must be released, and left alt is excluded as well.
                if ( Input.GetKeyDown("0") && ! Input.GetKey("right shift") 
                    && ! Input.GetKey("left alt") && ! Input.GetKey("up")
                    && ! Input.GetKey("down") && EnterKeyFree() && CheckRights("80"))
                {
                    typeEffect = "80";
                    index = 80;
                    InitiateEffect(typeEffect, index);
                 
                }//-------------------------
                // Bare 1 gives 81 under the same four exclusions as 80. Right shift, left alt and
                // up map 1 to 21, 31 and 41.
                if ( Input.GetKeyDown("1") && ! Input.GetKey("right shift") 
                    && !Input.GetKey("left alt") && ! Input.GetKey("up")
                    && ! Input.GetKey("down") && EnterKeyFree() && CheckRights("81"))
                {
                    typeEffect = "81";
                    index = 81;
                    InitiateEffect(typeEffect, index);
                   
                }//-------------------------
                // Code 82 is the only one that needs two modifiers at once: right shift and left
                // alt, with 2.
                if ( Input.GetKeyDown("2") && Input.GetKey("right shift")
                    && Input.GetKey("left alt") && EnterKeyFree() && CheckRights("82"))
                {
                    typeEffect = "82";
                    index = 82;
                    InitiateEffect(typeEffect, index);
                 
                }//-------------------------
                // Bare 3 gives 83. Right shift, left alt and up are excluded because they map 3 to
                // 23, 33 and 43. Down is not tested, since down pairs only with 0.
                if ( Input.GetKeyDown("3") && ! Input.GetKey("right shift")
                    && !Input.GetKey("left alt") && ! Input.GetKey("up")
                    && EnterKeyFree() && CheckRights("83"))
                {
                    typeEffect = "83";
                    index = 83;
                    InitiateEffect(typeEffect, index);
                   
                }//-------------------------
                // Bare 4 gives 84, with right shift, left alt and up released.
                if ( Input.GetKeyDown("4") && ! Input.GetKey("right shift")
                    && !Input.GetKey("left alt") && ! Input.GetKey("up")
                    && EnterKeyFree() && CheckRights("84"))
                {
                    typeEffect = "84";
                    index = 84;
                    InitiateEffect(typeEffect, index);
                  
                }//-----------
                // Bare 5 gives 85.
                if ( Input.GetKeyDown("5") && ! Input.GetKey("right shift")
                    && !Input.GetKey("left alt") && ! Input.GetKey("up")
                    && EnterKeyFree() && CheckRights("85"))
                {
                    typeEffect = "85";
                    index = 85;
                    InitiateEffect(typeEffect, index);
                  
                }//-------------------------
                // Bare 6 gives 86.
                if ( Input.GetKeyDown("6") && ! Input.GetKey("right shift")
                    && !Input.GetKey("left alt") && ! Input.GetKey("up")
                    && EnterKeyFree() && CheckRights("86"))
                {
                    typeEffect = "86";
                    index = 86;
                    InitiateEffect(typeEffect, index);
                   
                }//-------------------------
                // Bare 7 gives 87.
                if ( Input.GetKeyDown("7") && ! Input.GetKey("right shift")
                    && !Input.GetKey("left alt") && ! Input.GetKey("up")
                    && EnterKeyFree() && CheckRights("87"))
                {
                    typeEffect = "87";
                    index = 87;
                    InitiateEffect(typeEffect, index);
                   
                }//-------------------------
                // Bare 8 gives 88, the last code of the bare-digit series that leaves down and
                // right alt unchecked.
                if ( Input.GetKeyDown("8") && ! Input.GetKey("right shift")
                    && !Input.GetKey("left alt") && ! Input.GetKey("up")
                    && EnterKeyFree() && CheckRights("88"))
                {
                    typeEffect = "88";
                    index = 88;
                    InitiateEffect(typeEffect, index);
                 
                }//-------------------------
                // Bare 9 gives 89, with right shift, both alts, up and down excluded.
                if ( Input.GetKeyDown("9") && ! Input.GetKey("right shift") && ! Input.GetKey("left alt")
                    && ! Input.GetKey("right alt") && ! Input.GetKey("up") && ! Input.GetKey("down") && EnterKeyFree()
                    && CheckRights("89"))
                {
                    // Right alt is excluded here, unlike for 80-88, because right alt + 9 is 49.
                    // Without that, right alt + 9 would toggle both codes.
                    typeEffect = "89";
                    index = 89;
                    InitiateEffect(typeEffect, index);
                  
                }//-------------------------
                // Keypad 4 gives 94. The bracketed name is Unity's name for the keypad key, so the
                // top-row 4 does not trigger this. No modifier is tested, so held modifiers do not
                // block it.
                if ( Input.GetKeyDown("[4]") && EnterKeyFree() && CheckRights("94"))
                {
                    typeEffect = "94";
                    index = 94;
                    InitiateEffect(typeEffect, index);
                  
                }//-------------------------
                // Keypad 5 gives 95.
                if ( Input.GetKeyDown("[5]") && EnterKeyFree() && CheckRights("95"))
                {
                    typeEffect = "95";
                    index = 95;
                    InitiateEffect(typeEffect, index);
                   
                }//-------------------------
                // Keypad 6 gives 96.
                if ( Input.GetKeyDown("[6]") && EnterKeyFree() && CheckRights("96"))
                {
                    typeEffect = "96";
                    index = 96;
                    InitiateEffect(typeEffect, index);
                    
                }//-------------------------
                // Keypad 7 gives 97.
                if ( Input.GetKeyDown("[7]") && EnterKeyFree() && CheckRights("97"))
                {
                    typeEffect = "97";
                    index = 97;
                    InitiateEffect(typeEffect, index);
                  
                }//-------------------------
                // Keypad 8 gives 98.
                if ( Input.GetKeyDown("[8]") && EnterKeyFree() && CheckRights("98"))
                {
                    typeEffect = "98";
                    index = 98;
                    InitiateEffect(typeEffect, index);
                  
                }//-------------------------
                // Keypad 9 gives 99, the last keypad code.
                if ( Input.GetKeyDown("[9]") && EnterKeyFree() && CheckRights("99"))
                {
                    typeEffect = "99";
                    index = 99;
                    InitiateEffect(typeEffect, index);
                   
                }//-------------------------
                // Left alt + R gives 100. Right shift is not tested here.
                if ( Input.GetKeyDown("r") && Input.GetKey("left alt")  
                    && EnterKeyFree() && CheckRights("100"))
                {
                    typeEffect = "100";
                    index = 100;
                    InitiateEffect(typeEffect, index);
                  
                }//-------------------------
                // The code comes from the exact level code, not from a fixed table: level 01RegNN
                // gives 100 + NN, so 01Reg03 gives 103 and 01Reg12 gives 112. CheckRights runs
                // after the switch, because the code is not known until the level has been
                // matched.
                if (Input.GetKeyDown("b") && Input.GetKey("left alt") && EnterKeyFree() )
                {
                    switch (levelCod)
                    {
                        // The full level string must match exactly. A level such as 01Reg13 or
                        // 01Reg1 falls to the default branch.
                        case "01Reg01":
                            typeEffect = "101";
                            index = 101;
                            break;
                        case "01Reg02":
                            typeEffect = "102";
                            index = 102;
                            break;
                        case "01Reg03":
                            typeEffect = "103";
                            index = 103;
                            break;
                        case "01Reg04":
                            typeEffect = "104";
                            index = 104;
                            break;
                        case "01Reg05":
                            typeEffect = "105";
                            index = 105;
                            break;
                        case "01Reg06":
                            typeEffect = "106";
                            index = 106;
                            break;
                        case "01Reg07":
                            typeEffect = "107";
                            index = 107;
                            break;
                        case "01Reg08":
                            typeEffect = "108";
                            index = 108;
                            break;
                        case "01Reg09":
                            typeEffect = "109";
                            index = 109;
                            break;
                        case "01Reg10":
                            typeEffect = "110";
                            index = 110;
                            break;
                        case "01Reg11":
                            typeEffect = "111";
                            index = 111;
                            break;
                        case "01Reg12":
                            typeEffect = "112";
                            index = 112;
                            break;
                        default:
                            // No code for this level: nothing is toggled, whatever key came before.
                            typeEffect = string.Empty;
                            break;

                    }
                    // CheckRights folds every 01Reg level into the RC list, so each code 101-112
                    // must appear in Rights.spellArrayRC to be granted. In the default branch
                    // index is not updated.
                    if (CheckRights(typeEffect))
                    {
                        InitiateEffect(typeEffect, index);
                    }

                }//alt B
                     //-------------------------
                if (Input.GetKeyDown("v") && Input.GetKey("left alt") && EnterKeyFree())
                {
                    // Left alt + V uses the same level lookup with an offset of 120, so 01Reg05
                    // gives 125 and 01Reg12 gives 132.
                    switch (levelCod)
                    {
                        case "01Reg01":
                            typeEffect = "121";
                            index = 121;
                            break;
                        case "01Reg02":
                            typeEffect = "122";
                            index = 122;
                            break;
                        case "01Reg03":
                            typeEffect = "123";
                            index = 123;
                            break;
                        case "01Reg04":
                            typeEffect = "124";
                            index = 124;
                            break;
                        case "01Reg05":
                            typeEffect = "125";
                            index = 125;
                            break;
                        case "01Reg06":
                            typeEffect = "126";
                            index = 126;
                            break;
                        case "01Reg07":
                            typeEffect = "127";
                            index = 127;
                            break;
                        case "01Reg08":
                            typeEffect = "128";
                            index = 128;
                            break;
                        case "01Reg09":
                            typeEffect = "129";
                            index = 129;
                            break;
                        case "01Reg10":
                            typeEffect = "130";
                            index = 130;
                            break;
                        case "01Reg11":
                            typeEffect = "131";
                            index = 131;
                            break;
                        case "01Reg12":
                            typeEffect = "132";
                            index = 132;
                            break;
                        default:
                            // No code for this level: nothing is toggled, whatever key came before.
                            typeEffect = string.Empty;
                            break;

                    }
                    // The same rights test as for alt + B: codes 121-132 must be listed in
                    // Rights.spellArrayRC.
                    if (CheckRights(typeEffect))
                    {
                        InitiateEffect(typeEffect, index);
                    }

                }//alt v
                 //-------------------------
                if ( Input.GetKeyDown("p") && Input.GetKey("left alt") 
                    && EnterKeyFree() && CheckRights("140"))
                {
                    // Code 140 reads tab[140], which exists only while NombreSupDeSpells is at
                    // least 141.
                    typeEffect = "140";
                    index = 140;
                    InitiateEffect(typeEffect, index);
                   
                }//alt P

                // M sends ClDB instead of toggling anything. It has no bit in tab, the table is
                // not reset here, and the rights check uses the code 00.
                if ( Input.GetKeyDown("m") && ! Input.GetKey("right shift") 
                    && EnterKeyFree() && CheckRights("00") )
                {
                 CleanDataBase();  //supprime tous les items dans la database
                }
            }
        }
    }



	//methodes----------------
	void InitiateEffect(string effect, int item)
	{
		// The bit for the code decides the request: true sends AdIt and clears the bit, false
		// sends DlIt and sets it. Presses of one key therefore alternate create, delete, create.
		// For example, the first C press finds tab[1] true, sends AdIt for 01 and leaves tab[1]
		// false, and the second press sends DlIt and restores it. Nothing is spawned or destroyed
		// here; that waits for the server's reply.
		if ( tab[item])      // creation new item
		{
			// tab[item] is true in this branch, so the write flag in every AdIt sent from here is
			// true.
			SendNetworkEffect( typeEffect, tab[item] );
			// The bit flips as soon as the request is queued, whatever the server later answers.
			// Only Out or Cln for this player's sid set the bits back in bulk.
			tab[item] = false;
		}
		else
		{
            //on va arreter le spell et le remettre dans son tableau à false
            DeleteOneItem(typeEffect, tab[item] );
			// Back to true, so the next press of this key creates again.
			tab[item] = true;
		}
	}

    //On envoie ici vers extension des datas sfsObjet utilisant le cmd AdIt (= CreateItem) :
void SendNetworkEffect(string effect, bool write)
    {
        // Builds the AdIt payload from the pose Update captured this frame. effect is the code
        // string (for example 07), write is the flag from InitiateEffect, x/y/z give the position
        // and t/u/v/w the rotation components.
        SFSObject sfso = new SFSObject();
        // The command name is stored inside the payload as cmd and is also passed as the extension
        // request name below.
        sfso.PutUtfString("cmd", "AdIt");
        sfso.PutUtfString("effect", effect); //ici le effect est le code des items
        sfso.PutBool("write", write);
        sfso.PutFloat("x", x);
        sfso.PutFloat("y", y);
        sfso.PutFloat("z", z);
        sfso.PutFloat("t", t);
        sfso.PutFloat("u", u);
        sfso.PutFloat("v", v);
        sfso.PutFloat("w", w);
        // Send goes out on whichever SmartFox instance Awake chose. Replies on that instance come
        // back through OnExtensionResponse.
        smartFox.Send(new ExtensionRequest("AdIt", sfso));
    }
    //On envoie ici vers extension des datas sfsObjet utilisant le cmd DlIt (= DeleteOneItem) :
    void DeleteOneItem(string effect, bool delete)
    {
        // DlIt carries only the code and no pose, because the removal path on receipt,
        // StopOneSpell, finds objects by name and owner id rather than by position.
        SFSObject sfso = new SFSObject();
        sfso.PutUtfString("cmd", "DlIt");
        sfso.PutUtfString("effect", effect); //ici le effect est le code des items
        smartFox.Send(new ExtensionRequest("DlIt", sfso)); 
    }

    /// <summary>
    /// Sends ClDB with no parameters. Callers are the M key, the 00 case of CreateItem and
    /// OnApplicationQuit.
    /// </summary>
    void CleanDataBase()
    {
        SFSObject sfso = new SFSObject();
        sfso.PutUtfString("cmd", "ClDB");
        smartFox.Send(new ExtensionRequest("ClDB", sfso));
    }
    /// <summary>
    /// Sent once, when Update first sees this object under LocalPlayer. Each ItLi reply is then
    /// handled as one stored record by StartRemoteEffect.
    /// </summary>
    void GetItemsList()
    {
        SFSObject sfso = new SFSObject();
        sfso.PutUtfString("cmd", "gtIt"); // g = get , t = it (fugace item)
        smartFox.Send(new ExtensionRequest("gtIt", sfso)); //on va reconstruire TOUS les items pour ce joueur
    }
    /// <summary>
    /// Sends Out with no parameters. The Out handler removes objects by the sid in the reply and
    /// resets tab when that sid is the local user's.
    /// </summary>
    void SendLogoutToClients()
    {
        SFSObject sfso = new SFSObject();
        sfso.PutUtfString("cmd", "Out");
        smartFox.Send(new ExtensionRequest("Out", sfso));
    }

    //---------------------A la réception des datas du Champ Td_08EventHandler :
    private void OnExtensionResponse(BaseEvent evt)  //Cette méthode réceptionne tous les retours du serveur
    {
        // Every extension reply on the connection arrives here, including commands meant for other
        // components. A cmd value not listed below reaches the empty default branch.
        string cmd = (string)evt.Params["cmd"] ;
        // The reply parameters are cast to SFSObject. The getters below read keys by name, and
        // absent keys are not guarded here.
        ISFSObject dt = (SFSObject)evt.Params["params"]; //caractère éponge pour récupérer le paquet de datas

        string spellItemName, spellAction, spellOwnerName;
        float xx, yy, zz, tt, uu, vv, ww;
        int spellOwnerId;

        switch (cmd)
        {
            case ("It"):  //après un CreateItem par le client concerné
                // action decides create versus stop in CreateItem: only the exact string Create
                // spawns, and any other value stops.
                spellAction = dt.GetUtfString("action");
                spellItemName = dt.GetUtfString("effect");
                xx = dt.GetFloat("x");
                yy = dt.GetFloat("y");
                zz = dt.GetFloat("z");
                tt = dt.GetFloat("t");
                uu = dt.GetFloat("u");
                vv = dt.GetFloat("v");
                ww = dt.GetFloat("w");

                // sid becomes MA_SpellOwner.ownerCode on the spawned object. StopOneSpell and
                // Generate00 later compare owner ids against it, and snme is stored alongside as
                // ownerName.
                spellOwnerId = dt.GetInt("sid");
                spellOwnerName = dt.GetUtfString("snme");

                CreateItem(spellAction, spellItemName, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName); //effet appliqu_ aux autres joueurs
                break;

            case ("DIt"):  //après un DeleteOneSpell par le client concerné
                // A DIt reply is routed through CreateItem like It, so its action string still
                // decides between spawning and stopping.
                spellAction = dt.GetUtfString("action");
                spellItemName = dt.GetUtfString("effect");
                //on ne transmet pas les x,y,z,t,u,v,w car on utilise le itemowner s'il a le même nom pour arrêter l'effet
                xx = yy = zz = tt = uu = vv = ww = 0f;

                // The owner id limits the stop to this owner's objects, so a DIt for code 07
                // leaves other players' 07 objects in place.
                spellOwnerId = dt.GetInt("sid");
                spellOwnerName = dt.GetUtfString("snme");

                // With any action other than Create, this reaches StopOneSpell, which never reads
                // the zeroed pose.
                CreateItem(spellAction, spellItemName, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;

            case ("ItLi"):  //pour intégrer toute la database des items dans la db
                // ItLi uses user_id and user_name in place of sid and snme, and carries no action,
                // so every record is created and none is stopped.
                string _typeEffect = dt.GetUtfString("effect");
                float _x = dt.GetFloat("x");
                float _y = dt.GetFloat("y");
                float _z = dt.GetFloat("z");
                float _t = dt.GetFloat("t");
                float _u = dt.GetFloat("u");
                float _v = dt.GetFloat("v");
                float _w = dt.GetFloat("w");

                int _spellOwnerId = dt.GetInt("user_id");
                string _ownName = dt.GetUtfString("user_name");
                //-------------
                
                StartRemoteEffect(_typeEffect, _x, _y, _z, _t, _u, _v,_w, _spellOwnerId, _ownName);
                // One reply, one record: each ItLi message spawns at most one object, and codes
                // StartRemoteEffect does not know are dropped.
                break;

            // Destroys every effect owned by the given sid. The local toggle table is then reset
            // to all true when the sid is this player's own.
            case ("Out"): //quand on arrête le jeu : on supprime les items de ce client 
                spellOwnerId = dt.GetInt("sid");
                spellOwnerName = dt.GetUtfString("snme");

                Generate00(spellOwnerId, spellOwnerName);  //arrêter le sort pour les autres
                //remettre le tableau émetteur du sort à zéro
                if (spellOwnerId == smartFox.MySelf.Id)
                for (int i = 0; i < tab.Length; i++)
                {
                    // Every bit true means the next press of any key sends AdIt again. The owner's
                    // objects have just been destroyed, so a create is the fitting next request.
                    tab[i] = true;
                }
                break;
            // Same handling as Out: the owner's effects are removed and, for one's own sid, the toggle table is reset.
            case ("Cln"):  //quand  on clique sur la croix bleue
                spellOwnerId = dt.GetInt("sid");
                spellOwnerName = dt.GetUtfString("snme");

                // Cln removes the owner's objects without checking which codes they carried:
                // Generate00 matches on owner id alone.
                Generate00(spellOwnerId, spellOwnerName);  //arrêter le sort pour les autres

                //remettre le tableau émetteur du sort à zéro
                if (spellOwnerId == smartFox.MySelf.Id)
                for (int i = 0; i < tab.Length; i++)
                {
                    // Resets the whole table, including bits for codes that have no key, so the
                    // local toggle state restarts from the state Awake set up.
                    tab[i] = true;
                }
                break;

            default:
                // Unknown commands, including replies meant for other listeners on the same
                // connection, are ignored here.
                break;
        }
      }
    //---------------------A la réception des datas du Champ Td_08EventHandler :


    void StartRemoteEffect(string itemCode, float xx, float yy, float zz, float tt, float uu, float vv, float ww, int spellOwnerId, string spellOwnerName)
    {
        // createItem is fixed at true, so stored records only ever spawn. The switch covers 01-16,
        // 21-65, 80-112, 120-132 and 140. Any other code, 00 included, matches no case, and with
        // no default branch it is dropped.
        bool createItem = true;

        switch (itemCode)
        {
            // Each case passes the record's pose and owner unchanged. One new object is created
            // per record, whether or not one already exists for that owner and code.
            case "01":
                Generate01(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);

                break;
            case "02":
                Generate02(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "03":
                Generate03(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "04":
                Generate04(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "05":
                Generate05(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "06":
                Generate06(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "07":
                Generate07(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "08":
                Generate08(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "09":
                Generate09(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "10":
                Generate10(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "11":
                Generate11(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "12":
                Generate12(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "13":
                Generate13(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "14":
                Generate14(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "15":
                Generate15(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "16":
                Generate16(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "21":
                Generate21(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "22":
                Generate22(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "23":
                Generate23(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "24":
                Generate24(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "25":
                Generate25(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "26":
                Generate26(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "27":
                Generate27(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "28":
                Generate28(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "29":
                Generate29(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "30":
                Generate30(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "31":
                Generate31(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "32":
                Generate32(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "33":
                Generate33(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "34":
                Generate34(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "35":
                Generate35(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "36":
                Generate36(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "37":
                Generate37(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "38":
                Generate38(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "39":
                Generate39(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "40":
                Generate40(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "41":
                Generate41(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "42":
                Generate42(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "43":
                Generate43(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "44":
                Generate44(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "45":
                Generate45(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "46":
                Generate46(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "47":
                Generate47(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "48":
                Generate48(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "49":
                Generate49(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "50":
                Generate50(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "51":
                Generate51(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "52":
                Generate52(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "53":
                Generate53(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "54":
                Generate54(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "55":
                Generate55(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "56":
                Generate56(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "57":
                Generate57(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "58":
                Generate58(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "59":
                Generate59(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "60":
                Generate60(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "61":
                Generate61(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "62":
                Generate62(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "63":
                Generate63(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "64":
                Generate64(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "65":
                Generate65(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "80":
                Generate80(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "81":
                Generate81(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "82":
                Generate82(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "83":
                Generate83(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "84":
                Generate84(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "85":
                Generate85(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "86":
                Generate86(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "87":
                Generate87(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "88":
                Generate88(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "89":
                Generate89(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            // Codes 90 to 93 have no key in Update, so stored records and It or DIt replies are
            // the only way to reach them.
            case "90":
                Generate90(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "91":
                Generate91(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "92":
                Generate92(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "93":
                Generate93(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "94":
                Generate94(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "95":
                Generate95(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "96":
                Generate96(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "97":
                Generate97(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "98":
                Generate98(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "99":
                Generate99(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "100":
                Generate100(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            // Codes 101-112 were chosen from the sender's level on the sending side. The receiver
            // spawns whatever code arrives, without looking at its own level.
            case "101":
                Generate101(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "102":
                Generate102(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "103":
                Generate103(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "104":
                Generate104(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "105":
                Generate105(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "106":
                Generate106(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "107":
                Generate107(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "108":
                Generate108(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "109":
                Generate109(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "110":
                Generate110(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "111":
                Generate111(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "112":
                Generate112(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            // Like 90-93, code 120 has no key binding, so only stored or relayed records create
            // it.
            case "120":
                Generate120(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "121":
                Generate121(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "122":
                Generate122(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "123":
                Generate123(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "124":
                Generate124(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "125":
                Generate125(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "126":
                Generate126(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "127":
                Generate127(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "128":
                Generate128(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "129":
                Generate129(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "130":
                Generate130(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "131":
                Generate131(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
            case "132":
                Generate132(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
                break;
                    case "140":
                Generate140(createItem, xx, yy, zz, tt, uu, vv, ww, spellOwnerId, spellOwnerName);
				break;
		}
	}

    /// <summary>
    /// Turns an It or DIt reply into a spawn or a stop. For each code, action equal to Create calls
    /// GenerateNN with true, and any other action calls it with false. The pose parameters shadow
    /// the fields of the same names, so the values used are the server's, not this player's. Codes
    /// with no case, such as 17 or 70, are ignored.
    /// </summary>
    void CreateItem(string action, string effect, float x, float y, float z, float t, float u, float v, float w,  int spellOwnerId, string spellOwnerName)
    {
        switch (effect)
        {
            // Code 00 has no prefab: it sends ClDB, then destroys every object owned by the sid,
            // as Out does but without resetting tab.
            case "00":
                CleanDataBase();
                Generate00(spellOwnerId, spellOwnerName);  //arrêter le sort pour les autres
                break;

            case "01": //--------------------
                // The comparison is exact and case-sensitive, so create or CREATE would take the
                // stop branch.
                if (action == "Create")
                {
                    bool _01 = true;
                    Generate01(_01, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _01 = false;
                    Generate01(_01, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;

            case "02": //----------------
                if (action == "Create")
                {
                    bool _02 = true;
                    Generate02(_02, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _02 = false;
                    Generate02(_02, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "03": // ---------------
                if (action == "Create")
                {
                    bool _03 = true;
                    Generate03(_03, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _03 = false;
                    Generate03(_03, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "04": //------------------		
                if (action == "Create")
                {
                    bool _04 = true;
                    Generate04(_04, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _04 = false;
                    Generate04(_04, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "05": // --------------
                if (action == "Create")
                {
                    bool _05 = true;
                    Generate05(_05, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _05 = false;
                    Generate05(_05, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;

            case "06": //---------------
                if (action == "Create")
                {
                    bool _06 = true;
                    Generate06(_06, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _06 = false;
                    Generate06(_06, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "07": //------------------
                if (action == "Create")
                {
                    bool _07 = true;
                    Generate07(_07, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _07 = false;
                    Generate07(_07, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "08": //-----------------	
                if (action == "Create")
                {
                    bool _08 = true;
                    Generate08(_08, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _08 = false;
                    Generate08(_08, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "09": // ---------------
                if (action == "Create")
                {
                    bool _09 = true;
                    Generate09(_09, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _09 = false;
                    Generate09(_09, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "10": //----------------
                if (action == "Create")
                {
                    bool _10 = true;
                    Generate10(_10, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _10 = false;
                    Generate10(_10, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "11": // ---------------
                if (action == "Create")
                {
                    bool _11 = true;
                    Generate11(_11, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _11 = false;
                    Generate11(_11, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "12": //-----------------
                if (action == "Create")
                {
                    bool _12 = true;
                    Generate12(_12, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _12 = false;
                    Generate12(_12, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "13": // -------------
                if (action == "Create")
                {
                    bool _13 = true;
                    Generate13(_13, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _13 = false;
                    Generate13(_13, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "14": //---------------
                if (action == "Create")
                {
                    bool _14 = true;
                    Generate14(_14, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _14 = false;
                    Generate14(_14, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "15": // --------------
                if (action == "Create")
                {
                    bool _15 = true;
                    Generate15(_15, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _15 = false;
                    Generate15(_15, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "16": //-------------
                if (action == "Create")
                {
                    bool _16 = true;
                    Generate16(_16, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _16 = false;
                    Generate16(_16, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            // From 21 on, each case follows the same create-or-stop split. Only the code string
            // and the GenerateNN method change.
            case "21": // ---------------
                if (action == "Create")
                {
                    bool _21 = true;
                    Generate21(_21, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _21 = false;
                    Generate21(_21, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "22": //----------------
                if (action == "Create")
                {
                    bool _22 = true;
                    Generate22(_22, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _22 = false;
                    Generate22(_22, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "23": // -------------
                if (action == "Create")
                {
                    bool _23 = true;
                    Generate23(_23, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _23 = false;
                    Generate23(_23, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "24": //-----------------
                if (action == "Create")
                {
                    bool _24 = true;
                    Generate24(_24, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _24 = false;
                    Generate24(_24, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "25": //--------------
                if (action == "Create")
                {
                    bool _25 = true;
                    Generate25(_25, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _25 = false;
                    Generate25(_25, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "26": //----------------
                if (action == "Create")
                {
                    bool _26 = true;
                    Generate26(_26, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _26 = false;
                    Generate26(_26, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "27": //--------------
                if (action == "Create")
                {
                    bool _27 = true;
                    Generate27(_27, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _27 = false;
                    Generate27(_27, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "28": //--------------
                if (action == "Create")
                {
                    bool _28 = true;
                    Generate28(_28, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _28 = false;
                    Generate28(_28, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "29": //-------------
                if (action == "Create")
                {
                    bool _29 = true;
                    Generate29(_29, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _29 = false;
                    Generate29(_29, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "30": // ------------
                if (action == "Create")
                {
                    bool _30 = true;
                    Generate30(_30, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _30 = false;
                    Generate30(_30, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "31": // ------------
                if (action == "Create")
                {
                    bool _31 = true;
                    Generate31(_31, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _31 = false;
                    Generate31(_31, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "32": // ------------
                if (action == "Create")
                {
                    bool _32 = true;
                    Generate32(_32, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _32 = false;
                    Generate32(_32, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "33": //-------------
                if (action == "Create")
                {
                    bool _33 = true;
                    Generate33(_33, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _33 = false;
                    Generate33(_33, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "34": //------------
                if (action == "Create")
                {
                    bool _34 = true;
                    Generate34(_34, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _34 = false;
                    Generate34(_34, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "35": //-------------
                if (action == "Create")
                {
                    bool _35 = true;
                    Generate35(_35, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _35 = false;
                    Generate35(_35, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "36": //------------
                if (action == "Create")
                {
                    bool _36 = true;
                    Generate36(_36, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _36 = false;
                    Generate36(_36, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "37": //-------------
                if (action == "Create")
                {
                    bool _37 = true;
                    Generate37(_37, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _37 = false;
                    Generate37(_37, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "38": //-------------
                if (action == "Create")
                {
                    bool _38 = true;
                    Generate38(_38, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _38 = false;
                    Generate38(_38, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "39": //------------
                if (action == "Create")
                {
                    bool _39 = true;
                    Generate39(_39, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _39 = false;
                    Generate39(_39, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "40": //--------------
                if (action == "Create")
                {
                    bool _40 = true;
                    Generate40(_40, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _40 = false;
                    Generate40(_40, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "41": // -------------
                if (action == "Create")
                {
                    bool _41 = true;
                    Generate41(_41, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _41 = false;
                    Generate41(_41, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "42": //-------------
                if (action == "Create")
                {
                    bool _42 = true;
                    Generate42(_42, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _42 = false;
                    Generate42(_42, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "43": //--------------
                if (action == "Create")
                {
                    bool _43 = true;
                    Generate43(_43, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _43 = false;
                    Generate43(_43, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "44": //-------------
                if (action == "Create")
                {
                    bool _44 = true;
                    Generate44(_44, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _44 = false;
                    Generate44(_44, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "45": // ------------
                if (action == "Create")
                {
                    bool _45 = true;
                    Generate45(_45, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _45 = false;
                    Generate45(_45, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "46": // ------------
                if (action == "Create")
                {
                    bool _46 = true;
                    Generate46(_46, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _46 = false;
                    Generate46(_46, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "47": //------------
                if (action == "Create")
                {
                    bool _47 = true;
                    Generate47(_47, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _47 = false;
                    Generate47(_47, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "48": // ------------
                if (action == "Create")
                {
                    bool _48 = true;
                    Generate48(_48, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _48 = false;
                    Generate48(_48, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "49": //-------------
                if (action == "Create")
                {
                    bool _49 = true;
                    Generate49(_49, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _49 = false;
                    Generate49(_49, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "50": // ------------
                if (action == "Create")
                {
                    bool _50 = true;
                    Generate50(_50, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _50 = false;
                    Generate50(_50, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "51": // ------------
                if (action == "Create")
                {
                    bool _51 = true;
                    Generate51(_51, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _51 = false;
                    Generate51(_51, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "52": // ------------
                if (action == "Create")
                {
                    bool _52 = true;
                    Generate52(_52, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _52 = false;
                    // Code 52 is the only case that logs on its stop path, and it logs before the
                    // removal runs.
                    Debug.Log(" devrait passer par else de create Item Delete");
                    Generate52(_52, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "53": //-------------
                if (action == "Create")
                {
                    bool _53 = true;
                    Generate53(_53, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _53 = false;
                    Generate53(_53, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "54": // ------------
                if (action == "Create")
                {
                    bool _54 = true;
                    Generate54(_54, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _54 = false;
                    Generate54(_54, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "55": //-------------
                if (action == "Create")
                {
                    bool _55 = true;
                    Generate55(_55, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _55 = false;
                    Generate55(_55, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "56": //------------
                if (action == "Create")
                {
                    bool _56 = true;
                    Generate56(_56, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _56 = false;
                    Generate56(_56, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "57": //-------------
                if (action == "Create")
                {
                    bool _57 = true;
                    Generate57(_57, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _57 = false;
                    Generate57(_57, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "58": //------------
                if (action == "Create")
                {
                    bool _58 = true;
                    Generate58(_58, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _58 = false;
                    Generate58(_58, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "59": //-------------
                if (action == "Create")
                {
                    bool _59 = true;
                    Generate59(_59, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _59 = false;
                    Generate59(_59, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "60": //------------
                if (action == "Create")
                {
                    bool _60 = true;
                    Generate60(_60, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _60 = false;
                    Generate60(_60, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "61": //-------------
                if (action == "Create")
                {
                    bool _61 = true;
                    Generate61(_61, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _61 = false;
                    Generate61(_61, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "62": //------------
                if (action == "Create")
                {
                    bool _62 = true;
                    Generate62(_62, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _62 = false;
                    Generate62(_62, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "63": //-------------
                if (action == "Create")
                {
                    bool _63 = true;
                    Generate63(_63, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _63 = false;
                    Generate63(_63, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "64": //------------
                if (action == "Create")
                {
                    bool _64 = true;
                    Generate64(_64, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _64 = false;
                    Generate64(_64, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "65": // ------------
                if (action == "Create")
                {
                    bool _65 = true;
                    Generate65(_65, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _65 = false;
                    Generate65(_65, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "80": //-------------
                if (action == "Create")
                {
                    bool _80 = true;
                    Generate80(_80, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _80 = false;
                    Generate80(_80, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "81": //------------
                if (action == "Create")
                {
                    bool _81 = true;
                    Generate81(_81, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _81 = false;
                    Generate81(_81, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "82": //------------
                if (action == "Create")
                {
                    bool _82 = true;
                    Generate82(_82, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _82 = false;
                    Generate82(_82, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "83": //------------
                if (action == "Create")
                {
                    bool _83 = true;
                    Generate83(_83, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _83 = false;
                    Generate83(_83, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "84": //------------
                if (action == "Create")
                {
                    bool _84 = true;
                    Generate84(_84, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _84 = false;
                    Generate84(_84, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "85": //------------
                if (action == "Create")
                {
                    bool _85 = true;
                    Generate85(_85, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _85 = false;
                    Generate85(_85, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "86": // ------------
                if (action == "Create")
                {
                    bool _86 = true;
                    Generate86(_86, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _86 = false;
                    Generate86(_86, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "87": //------------
                if (action == "Create")
                {
                    bool _87 = true;
                    Generate87(_87, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _87 = false;
                    Generate87(_87, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "88": //-------------
                if (action == "Create")
                {
                    bool _88 = true;
                    Generate88(_88, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _88 = false;
                    Generate88(_88, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "89": //------------
                if (action == "Create")
                {
                    bool _89 = true;
                    Generate89(_89, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _89 = false;
                    Generate89(_89, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            // Code 90 has no key in Update. Its create or stop arrives only from the server.
            case "90":
                if (action == "Create")
                {
                    bool _90 = true;
                    Generate90(_90, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _90 = false;
                    Generate90(_90, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "91": //----------------
                if (action == "Create")
                {
                    bool _91 = true;
                    Generate91(_91, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _91 = false;
                    Generate91(_91, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "92": //-------------
                if (action == "Create")
                {
                    bool _92 = true;
                    Generate92(_92, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _92 = false;
                    Generate92(_92, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "93": //------------
                if (action == "Create")
                {
                    bool _93 = true;
                    Generate93(_93, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _93 = false;
                    Generate93(_93, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "94": //-------------
                if (action == "Create")
                {
                    bool _94 = true;
                    Generate94(_94, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _94 = false;
                    Generate94(_94, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "95": // ------------
                if (action == "Create")
                {
                    bool _95 = true;
                    Generate95(_95, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _95 = false;
                    Generate95(_95, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "96": //------------
                if (action == "Create")
                {
                    bool _96 = true;
                    Generate96(_96, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _96 = false;
                    Generate96(_96, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "97": //-------------
                if (action == "Create")
                {
                    bool _97 = true;
                    Generate97(_97, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _97 = false;
                    Generate97(_97, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "98": // ------------
                if (action == "Create")
                {
                    bool _98 = true;
                    Generate98(_98, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _98 = false;
                    Generate98(_98, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "99": //------------
                if (action == "Create")
                {
                    bool _99 = true;
                    Generate99(_99, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _99 = false;
                    Generate99(_99, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;

            case "100": // ------------
                if (action == "Create")
                {
                    bool _100 = true;
                    Generate100(_100, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _100 = false;
                    Generate100(_100, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;

            // Codes 101-112 and 121-132 are handled here like any other code. The level rule only
            // applies on the sending side, in Update.
            case "101": //-------------
                if (action == "Create")
                {
                    bool _101 = true;
                    Generate101(_101, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _101 = false;
                    Generate101(_101, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "102": //------------
                if (action == "Create")
                {
                    bool _102 = true;
                    Generate102(_102, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _102 = false;
                    Generate102(_102, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "103": //-------------
                if (action == "Create")
                {
                    bool _103 = true;
                    Generate103(_103, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _103 = false;
                    Generate103(_103, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "104": // ------------
                if (action == "Create")
                {
                    bool _104 = true;
                    Generate104(_104, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _104 = false;
                    Generate104(_104, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "105": //------------
                if (action == "Create")
                {
                    bool _105 = true;
                    Generate105(_105, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _105 = false;
                    Generate105(_105, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "106":
                if (action == "Create")
                {
                    bool _106 = true;
                    Generate106(_106, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _106 = false;
                    Generate106(_106, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "107": //------------
                if (action == "Create")
                {
                    bool _107 = true;
                    Generate107(_107, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _107 = false;
                    Generate107(_107, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "108": //-------------
                if (action == "Create")
                {
                    bool _108 = true;
                    Generate108(_108, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _108 = false;
                    Generate108(_108, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "109": //------------
                if (action == "Create")
                {
                    bool _109 = true;
                    Generate109(_109, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _109 = false;
                    Generate109(_109, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;

            case "110":
                if (action == "Create")
                {
                    bool _110 = true; 
                    Generate110(_110, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _110 = false;
                    Generate110(_110, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "111": //------------
                if (action == "Create")
                {
                    bool _111 = true;
                    Generate111(_111, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _111 = false;
                    Generate111(_111, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "112":
                if (action == "Create")
                {
                    bool _112 = true;
                    Generate112(_112, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _112 = false;
                    Generate112(_112, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "120": //----------------
                if (action == "Create")
                {
                    bool _120 = true;
                    Generate120(_120, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _120 = false;
                    Generate120(_120, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            // Codes 121 to 132 come from left alt + V on the sender, offset by 120 from the
            // sender's level number.
            case "121": //-------------
                if (action == "Create")
                {
                    bool _121 = true;
                    Generate121(_121, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _121 = false;
                    Generate121(_121, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "122":
                if (action == "Create")
                {
                    bool _122 = true;
                    Generate122(_122, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _122 = false;
                    Generate122(_122, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "123": //------------
                if (action == "Create")
                {
                    bool _123 = true;
                    Generate123(_123, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _123 = false;
                    Generate123(_123, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;

            case "124": //------------
                if (action == "Create")
                {
                    bool _124 = true;
                    Generate124(_124, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _124 = false;
                    Generate124(_124, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "125":
                if (action == "Create")
                {
                    bool _125 = true;
                    Generate125(_125, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _125 = false;
                    Generate125(_125, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "126":
                if (action == "Create")
                {
                    bool _126 = true;
                    Generate126(_126, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _126 = false;
                    Generate126(_126, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "127": //------------
                if (action == "Create")
                {
                    bool _127 = true;
                    Generate127(_127, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _127 = false;
                    Generate127(_127, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "128": //-------------
                if (action == "Create")
                {
                    bool _128 = true;
                    Generate128(_128, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _128 = false;
                    Generate128(_128, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "129": //------------
                if (action == "Create")
                {
                    bool _129 = true;
                    Generate129(_129, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _129 = false;
                    Generate129(_129, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;

            case "130": //------------
                if (action == "Create")
                {
                    bool _130 = true;
                    Generate130(_130, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _130 = false;
                    Generate130(_130, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "131":
                if (action == "Create")
                {
                    bool _131 = true;
                    Generate131(_131, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _131 = false;
                    Generate131(_131, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            case "132": //------------
                if (action == "Create")
                {
                    bool _132 = true;
                    Generate132(_132, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _132 = false;
                    Generate132(_132, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
            // Code 140, the highest code, ends the switch, and nothing higher is handled.
            case "140": // ---------------
                if (action == "Create")
                {
                    bool _140 = true;
                    Generate140(_140, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                else
                {
                    bool _140 = false;
                    Generate140(_140, x, y, z, t, u, v, w, spellOwnerId, spellOwnerName);
                }
                break;
        }

    }

    /// <summary>
    /// Removes every Spell-tagged object whose MA_SpellOwner.ownerCode equals the id, whatever its
    /// code. Objects without that component are skipped. It is called for Out, Cln and the 00 case
    /// of CreateItem, and spellName plays no part in the test.
    /// </summary>
    void Generate00(int spellIdNr, string spellName)
    {
        // Unity returns only active objects with the tag here, so an inactive effect object stays
        // in the scene.
        GameObject[] spellTab = GameObject.FindGameObjectsWithTag("Spell");
        if (spellTab != null)
        {
            foreach (GameObject item in spellTab)
            {
                MA_SpellOwner msow = item.GetComponent<MA_SpellOwner>();
                // Unity's bool conversion on a component reference is false when the component is
                // missing, so untagged helper children without an owner are left alone.
                if (msow)
                {
                    int ownerCod = msow.ownerCode;
                    if (spellIdNr == ownerCod )
                    {
                        // Destroy takes effect at the end of the frame, so the objects still exist
                        // while the loop carries on over the array.
                        Destroy(item);
                    }
                }

            }
        }
    }
    /// <summary>
    /// Every GenerateNN follows this pattern. When the flag is true, emitterNN is spawned at (x, y,
    /// z) with Quaternion(t, u, v, w), in Unity's x, y, z, w order, and tagged with its owner. When
    /// the flag is false, the owner's objects whose name contains the code as a whole number are
    /// stopped.
    /// </summary>
    void Generate01(bool _01, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        // The flag comes from CreateItem (true for action Create) or from StartRemoteEffect
        // (always true).
        if (_01)
        {
            // Instantiate gives the clone the prefab's tag and a name ending in (Clone).
            // StopOneSpell can find it later only if emitter01's name holds 01 with no digit
            // directly before or after it, and the prefab carries the Spell tag.
            GameObject go01 = Instantiate(emitter01, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            // MA_SpellOwner is an alias for MA_ShuttleOwner. The prefab must carry that component,
            // or the next line throws NullReferenceException.
            MA_SpellOwner msow = go01.GetComponent<MA_SpellOwner>();
            // ownerCode is the value StopOneSpell and Generate00 later compare with the sid of a
            // stop, Out or Cln reply.
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("01", spOwnId, spOwnNam); }

    }

    /// <summary>
    /// Spawns emitter02 for code 02. The stop test matches names containing "02".
    /// </summary>
    void Generate02(bool _02, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_02)
        {
            GameObject go02 = Instantiate(emitter02, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go02.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            // The lookarounds keep 02 from matching inside 102 or 020, where a digit sits directly
            // before or after it.
            StopOneSpell("02", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Spawns emitter03 for code 03. The stop test matches names containing "03".
    /// </summary>
    void Generate03(bool _03, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_03)
        {
            GameObject go03 = Instantiate(emitter03, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go03.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            // Rejects names where 03 sits inside 103 or 030. A name such as Item03(Clone) still
            // matches, because letters and brackets are not digits.
            StopOneSpell("03", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Spawns emitter04 for code 04. The stop test matches names containing "04".
    /// </summary>
    void Generate04(bool _04, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_04)
        {
            GameObject go04 = Instantiate(emitter04, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go04.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam; 
        }
        else
        {
            // Names containing 104 or 040 are skipped when stopping 04.
            StopOneSpell("04", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Spawns emitter05 for code 05. The stop test matches names containing "05".
    /// </summary>
    void Generate05(bool _05, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_05)
        {
            GameObject go05 = Instantiate(emitter05, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go05.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            // Names containing 105 or 050 are skipped when stopping 05.
            StopOneSpell("05", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Spawns emitter06 for code 06. The stop test matches names containing "06".
    /// </summary>
    void Generate06(bool _06, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_06)
        {
            GameObject go06 = Instantiate(emitter06, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go06.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            // A 106 object is not hit when stopping 06, since the digit 1 precedes the match.
            StopOneSpell("06", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Spawns emitter07 for code 07. The stop test matches names containing "07".
    /// </summary>
    void Generate07(bool _07, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        // Created only for an It reply with action Create or an ItLi record. The else branch stops
        // 07 for this owner without touching objects named for 107.
        if (_07)
        {
            GameObject go07 = Instantiate(emitter07, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go07.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else { StopOneSpell("07", spOwnId, spOwnNam); }
    }

    /// <summary>
    /// Spawns emitter08 for code 08. The stop test matches names containing "08".
    /// </summary>
    void Generate08(bool _08, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        // The else branch stops 08 for this owner and leaves names containing 108 untouched.
        if (_08)
        {
            GameObject go08 = Instantiate(emitter08, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go08.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else { StopOneSpell("08", spOwnId, spOwnNam); }
    }

    /// <summary>
    /// Spawns emitter09 for code 09. The stop test matches names containing "09".
    /// </summary>
    void Generate09(bool _09, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        // The else branch stops 09. A name containing 109 is rejected because a digit precedes the
        // match.
        if (_09)
        {
            GameObject go09 = Instantiate(emitter09, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go09.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        { StopOneSpell("09", spOwnId, spOwnNam); }
    }

    /// <summary>
    /// Spawns emitter10 for code 10. The stop test matches names containing "10".
    /// </summary>
    void Generate10(bool _10, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        // The stop for 10 must not hit code 100, 105 or 110 objects, and the digit lookarounds see
        // to that. For example, Fx100(Clone) is rejected, while Fx10(Clone) matches.
        if (_10)
        {
            GameObject go10 = Instantiate(emitter10, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go10.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        { StopOneSpell("10", spOwnId, spOwnNam); }
    }

    /// <summary>
    /// Spawns emitter11 for code 11. The stop test matches names containing "11".
    /// </summary>
    void Generate11(bool _11, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        // For 11, the name 111 fails both ways: the first pair is followed by a digit and the
        // second is preceded by one.
        if (_11)
        {
            GameObject go11 = Instantiate(emitter11, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go11.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        { StopOneSpell("11", spOwnId, spOwnNam); }
    }

    /// <summary>
    /// Spawns emitter12 for code 12. The stop test matches names containing "12".
    /// </summary>
    void Generate12(bool _12, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        // The stop for 12 skips names with 112 or 120, each of which has a digit next to the 12.
        if (_12)
        {
            GameObject go12 = Instantiate(emitter12, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go12.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else { StopOneSpell("12", spOwnId, spOwnNam); }
    }

    /// <summary>
    /// Spawns emitter13 for code 13. The stop test matches names containing "13".
    /// </summary>
    void Generate13(bool _13, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        // The stop for 13 skips names with 113 or 130.
        if (_13)
        {
            GameObject go13 = Instantiate(emitter13, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go13.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else { StopOneSpell("13", spOwnId, spOwnNam); }
    }

    /// <summary>
    /// Spawns emitter14 for code 14. The stop test matches names containing "14".
    /// </summary>
    void Generate14(bool _14, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        // The stop for 14 must not remove code 140 objects. The trailing 0 fails the lookahead.
        if (_14)
        {
            GameObject go14 = Instantiate(emitter14, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go14.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        { StopOneSpell("14", spOwnId, spOwnNam); }
    }

    /// <summary>
    /// Reached from key Y (code 15) through the server reply, and from stored records. On stop, a
    /// name containing 115 or 150 does not match 15.
    /// </summary>
    void Generate15(bool _15, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_15)
        {
            GameObject go15 = Instantiate(emitter15, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go15.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        { StopOneSpell("15", spOwnId, spOwnNam); }
    }

    /// <summary>
    /// Code 16 comes from key B. On stop, the lookarounds keep it apart from names holding 116 or
    /// 160.
    /// </summary>
    void Generate16(bool _16, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_16)
        {
            GameObject go16 = Instantiate(emitter16, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go16.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        { StopOneSpell("16", spOwnId, spOwnNam); }
    }

    /// <summary>
    /// Spawns emitter21 for code 21. The stop test matches names containing "21".
    /// </summary>
    void Generate21(bool _21, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        // Code 21 comes from right shift + 1. A stop for 21 skips names with 121, one of the
        // level-bound alt + V codes.
        if (_21)
        {
            GameObject go21 = Instantiate(emitter21, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go21.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        { StopOneSpell("21", spOwnId, spOwnNam); }
    }

    /// <summary>
    /// Spawns emitter22 for code 22. The stop test matches names containing "22".
    /// </summary>
    void Generate22(bool _22, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        // Code 22 comes from right shift + 2. Names with 122 are not matched when it stops.
        if (_22)
        {
            GameObject go22 = Instantiate(emitter22, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go22.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        { StopOneSpell("22", spOwnId, spOwnNam); }
    }

    /// <summary>
    /// Spawns emitter23 for code 23. The stop test matches names containing "23".
    /// </summary>
    void Generate23(bool _23, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        // Code 23 comes from right shift + 3. Names with 123 are not matched when it stops.
        if (_23)
        {
            GameObject go23 = Instantiate(emitter23, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go23.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        { StopOneSpell("23", spOwnId, spOwnNam); }
    }

    /// <summary>
    /// Spawns emitter24 for code 24. The stop test matches names containing "24".
    /// </summary>
    void Generate24(bool _24, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        // Code 24 comes from right shift + 4. Names with 124 are not matched when it stops.
        if (_24)
        {
            GameObject go24 = Instantiate(emitter24, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go24.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else { StopOneSpell("24", spOwnId, spOwnNam); }
    }

    /// <summary>
    /// Spawns emitter25 for code 25. The stop test matches names containing "25".
    /// </summary>
    void Generate25(bool _25, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        // Code 25 comes from right shift + 5. Names with 125 are not matched when it stops.
        if (_25)
        {
            GameObject go25 = Instantiate(emitter25, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go25.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        { StopOneSpell("25", spOwnId, spOwnNam); }
    }

    /// <summary>
    /// Spawns emitter26 for code 26. The stop test matches names containing "26".
    /// </summary>
    void Generate26(bool _26, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_26)
        {
            GameObject go26 = Instantiate(emitter26, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go26.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            // Names with 126 are not hit by this stop, since the digit 1 precedes the match.
            StopOneSpell("26", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Spawns emitter27 for code 27. The stop test matches names containing "27".
    /// </summary>
    void Generate27(bool _27, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_27)
        {
            GameObject go27 = Instantiate(emitter27, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go27.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            // Names with 127 are not hit by the stop for 27.
            StopOneSpell("27", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Spawns emitter28 for code 28. The stop test matches names containing "28".
    /// </summary>
    void Generate28(bool _28, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_28)
        {
            GameObject go28 = Instantiate(emitter28, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go28.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            // Names with 128 are not hit by the stop for 28.
            StopOneSpell("28", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Spawns emitter29 for code 29. The stop test matches names containing "29".
    /// </summary>
    void Generate29(bool _29, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_29)
        {
            GameObject go29 = Instantiate(emitter29, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go29.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            // Names with 129 are not hit by the stop for 29.
            StopOneSpell("29", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Spawns emitter30 for code 30. The stop test matches names containing "30".
    /// </summary>
    void Generate30(bool _30, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_30)
        {
            GameObject go30 = Instantiate(emitter30, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go30.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            // Names with 130 or 300 are not hit by the stop for 30.
            StopOneSpell("30", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Spawns emitter31 for code 31. The stop test matches names containing "31".
    /// </summary>
    void Generate31(bool _31, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_31)
        {
            GameObject go31 = Instantiate(emitter31, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go31.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            // Names with 131 are not hit by the stop for 31.
            StopOneSpell("31", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Spawns emitter32 for code 32. The stop test matches names containing "32".
    /// </summary>
    void Generate32(bool _32, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_32)
        {
            GameObject go32 = Instantiate(emitter32, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go32.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            // Names with 132 are not hit by the stop for 32.
            StopOneSpell("32", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 33 comes from left alt + 3. The stop pattern for 33 skips names with 133 or 333 because
    /// of the neighbouring digits.
    /// </summary>
    void Generate33(bool _33, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_33)
        {
            GameObject go33 = Instantiate(emitter33, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go33.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("33", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 34 comes from left alt + 4. A stop removes only this owner's objects whose name holds
    /// 34 as a separate number.
    /// </summary>
    void Generate34(bool _34, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_34)
        {
            GameObject go34 = Instantiate(emitter34, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go34.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("34", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 35 comes from left alt + 5. The create path needs emitter35 assigned, and the stop path
    /// needs its clones tagged Spell.
    /// </summary>
    void Generate35(bool _35, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_35)
        {
            GameObject go35 = Instantiate(emitter35, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go35.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("35", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 36 comes from left alt + 6. With action Create the prefab is spawned at the server's
    /// pose, and otherwise the owner's 36 objects are removed.
    /// </summary>
    void Generate36(bool _36, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_36)
        {
            GameObject go36 = Instantiate(emitter36, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go36.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("36", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 37 comes from left alt + 7. The owner test in StopOneSpell keeps one player's 37 stop
    /// from touching another's.
    /// </summary>
    void Generate37(bool _37, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_37)
        {
            GameObject go37 = Instantiate(emitter37, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go37.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("37", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 38 comes from left alt + 8. Stored ItLi records for 38 always arrive with the flag
    /// true.
    /// </summary>
    void Generate38(bool _38, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_38)
        {
            GameObject go38 = Instantiate(emitter38, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go38.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("38", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 39 comes from left alt + 9, distinct from right alt + 9, which is 49.
    /// </summary>
    void Generate39(bool _39, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_39)
        {
            GameObject go39 = Instantiate(emitter39, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go39.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("39", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Spawns emitter40 for code 40. The stop test matches names containing "40".
    /// </summary>
    void Generate40(bool _40, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_40)
        {
            GameObject go40 = Instantiate(emitter40, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go40.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            // Names with 140 are not hit when stopping 40, because the trailing 0 is a digit.
            StopOneSpell("40", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 41 comes from up + 1. On stop, a name containing 141 or 410 does not match.
    /// </summary>
    void Generate41(bool _41, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_41)
        {
            GameObject go41 = Instantiate(emitter41, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go41.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("41", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 42 comes from up + 2. The spawned clone is owned by the sid in the reply, not
    /// necessarily this player.
    /// </summary>
    void Generate42(bool _42, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_42)
        {
            GameObject go42 = Instantiate(emitter42, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go42.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("42", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 43 comes from up + 3. ItLi records for 43 spawn one object each.
    /// </summary>
    void Generate43(bool _43, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_43)
        {
            GameObject go43 = Instantiate(emitter43, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go43.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("43", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 44 comes from up + 4. A DIt reply with zeroed pose reaches the stop branch, which
    /// ignores the pose.
    /// </summary>
    void Generate44(bool _44, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_44)
        {
            GameObject go44 = Instantiate(emitter44, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go44.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("44", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 45 comes from up + 5. The else branch stops the owner's 45 objects.
    /// </summary>
    void Generate45(bool _45, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_45)
        {
            GameObject go45 = Instantiate(emitter45, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go45.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("45", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 46 comes from up + 6. Create and stop share this method, and the flag alone selects the
    /// branch.
    /// </summary>
    void Generate46(bool _46, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_46)
        {
            GameObject go46 = Instantiate(emitter46, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go46.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("46", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 47 comes from up + 7. A missing emitter47 assignment would make Instantiate fail on
    /// create.
    /// </summary>
    void Generate47(bool _47, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_47)
        {
            GameObject go47 = Instantiate(emitter47, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go47.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("47", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 48 comes from up + 8, the last code in sequence of the up-arrow series.
    /// </summary>
    void Generate48(bool _48, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_48)
        {
            GameObject go48 = Instantiate(emitter48, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go48.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("48", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 49 comes from right alt + 9. It is stopped with the same whole-number name test as the
    /// other codes.
    /// </summary>
    void Generate49(bool _49, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_49)
        {
            GameObject go49 = Instantiate(emitter49, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go49.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("49", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 50 comes from up + 0. On stop, names holding 150 or 500 do not match 50.
    /// </summary>
    void Generate50(bool _50, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_50)
        {
            GameObject go50 = Instantiate(emitter50, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go50.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("50", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 51 comes from right shift + C. It has its own prefab and bit, separate from 01.
    /// </summary>
    void Generate51(bool _51, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_51)
        {
            GameObject go51 = Instantiate(emitter51, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go51.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("51", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 52 comes from right shift + H. Its CreateItem case also logs before stopping.
    /// </summary>
    void Generate52(bool _52, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_52)
        {
            GameObject go52 = Instantiate(emitter52, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go52.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("52", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 53 comes from right shift + F.
    /// </summary>
    void Generate53(bool _53, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_53)
        {
            GameObject go53 = Instantiate(emitter53, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go53.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("53", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 54 comes from right shift + K.
    /// </summary>
    void Generate54(bool _54, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_54)
        {
            GameObject go54 = Instantiate(emitter54, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go54.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("54", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 55 comes from right shift + N.
    /// </summary>
    void Generate55(bool _55, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_55)
        {
            GameObject go55 = Instantiate(emitter55, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go55.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("55", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 56 comes from right shift + V, not left alt + V, which gives a level-bound code.
    /// </summary>
    void Generate56(bool _56, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_56)
        {
            GameObject go56 = Instantiate(emitter56, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go56.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("56", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 57 comes from right shift + L, the slot that the plus-50 pattern would give to G.
    /// </summary>
    void Generate57(bool _57, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_57)
        {
            GameObject go57 = Instantiate(emitter57, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go57.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("57", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 58 comes from right shift + G.
    /// </summary>
    void Generate58(bool _58, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_58)
        {
            GameObject go58 = Instantiate(emitter58, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go58.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("58", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 59 comes from right shift + O.
    /// </summary>
    void Generate59(bool _59, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_59)
        {
            GameObject go59 = Instantiate(emitter59, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go59.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("59", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 60 comes from right shift + R. Left alt + R is the separate code 100.
    /// </summary>
    void Generate60(bool _60, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_60)
        {
            GameObject go60 = Instantiate(emitter60, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go60.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("60", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 61 comes from right shift + P. Left alt + P is 140.
    /// </summary>
    void Generate61(bool _61, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_61)
        {
            GameObject go61 = Instantiate(emitter61, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go61.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("61", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 62 comes from right shift + U.
    /// </summary>
    void Generate62(bool _62, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_62)
        {
            GameObject go62 = Instantiate(emitter62, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go62.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("62", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 63 comes from right shift + I.
    /// </summary>
    void Generate63(bool _63, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_63)
        {
            GameObject go63 = Instantiate(emitter63, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go63.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("63", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 64 comes from right shift + J.
    /// </summary>
    void Generate64(bool _64, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_64)
        {
            GameObject go64 = Instantiate(emitter64, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go64.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("64", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 65 comes from right shift + Y, the last shifted-letter code.
    /// </summary>
    void Generate65(bool _65, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_65)
        {
            GameObject go65 = Instantiate(emitter65, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go65.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("65", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 80 comes from bare 0. On stop, names holding 180 or 800 do not match.
    /// </summary>
    void Generate80(bool _80, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_80)
        {
            GameObject go80 = Instantiate(emitter80, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go80.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("80", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 81 comes from bare 1.
    /// </summary>
    void Generate81(bool _81, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_81)
        {
            GameObject go81 = Instantiate(emitter81, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go81.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("81", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 82 needs right shift + left alt + 2, the only two-modifier key pairing in Update.
    /// </summary>
    void Generate82(bool _82, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_82)
        {
            GameObject go82 = Instantiate(emitter82, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go82.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("82", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 83 comes from bare 3 with right shift, left alt and up released.
    /// </summary>
    void Generate83(bool _83, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_83)
        {
            GameObject go83 = Instantiate(emitter83, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go83.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("83", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 84 comes from bare 4.
    /// </summary>
    void Generate84(bool _84, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_84)
        {
            GameObject go84 = Instantiate(emitter84, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go84.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("84", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 85 comes from bare 5.
    /// </summary>
    void Generate85(bool _85, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_85)
        {
            GameObject go85 = Instantiate(emitter85, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go85.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("85", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 86 comes from bare 6.
    /// </summary>
    void Generate86(bool _86, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_86)
        {
            GameObject go86 = Instantiate(emitter86, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go86.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("86", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 87 comes from bare 7.
    /// </summary>
    void Generate87(bool _87, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_87)
        {
            GameObject go87 = Instantiate(emitter87, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go87.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("87", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 88 comes from bare 8.
    /// </summary>
    void Generate88(bool _88, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_88)
        {
            GameObject go88 = Instantiate(emitter88, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go88.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("88", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 89 comes from bare 9 with right alt also released, since right alt + 9 is 49.
    /// </summary>
    void Generate89(bool _89, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_89)
        {
            GameObject go89 = Instantiate(emitter89, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go89.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("89", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// No key sends 90, so this runs only for server replies and stored records.
    /// </summary>
    void Generate90(bool _90, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_90)
        {GameObject go90 = Instantiate(emitter90, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go90.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("90", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 91 is server-only, like 90.
    /// </summary>
    void Generate91(bool _91, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_91)
        {GameObject go91 = Instantiate(emitter91, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go91.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("91", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 92 is server-only.
    /// </summary>
    void Generate92(bool _92, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_92)
        {GameObject go92 = Instantiate(emitter92, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go92.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("92", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 93 is server-only, the last code without a key.
    /// </summary>
    void Generate93(bool _93, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_93)
        { GameObject go93 = Instantiate(emitter93, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go93.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("93", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 94 comes from keypad 4, tested with no modifier check.
    /// </summary>
    void Generate94(bool _94, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_94)
        { GameObject go94 = Instantiate(emitter94, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go94.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("94", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 95 comes from keypad 5.
    /// </summary>
    void Generate95(bool _95, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_95)
        {GameObject go95 = Instantiate(emitter95, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go95.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("95", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 96 comes from keypad 6.
    /// </summary>
    void Generate96(bool _96, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_96)
        {GameObject go96 = Instantiate(emitter96, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go96.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("96", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 97 comes from keypad 7.
    /// </summary>
    void Generate97(bool _97, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_97)
        {GameObject go97 = Instantiate(emitter97, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go97.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("97", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 98 comes from keypad 8.
    /// </summary>
    void Generate98(bool _98, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_98)
        {GameObject go98 = Instantiate(emitter98, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go98.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("98", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 99 comes from keypad 9, the last keypad code.
    /// </summary>
    void Generate99(bool _99, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_99)
        { GameObject go99 = Instantiate(emitter99, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go99.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("99", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 100 comes from left alt + R. On stop, the name must hold 100 with no digit beside it,
    /// so Fx1000 is rejected.
    /// </summary>
    void Generate100(bool _100, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_100)
        { GameObject go100 = Instantiate(emitter100, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go100.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("100", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 101 is sent by a player on level 01Reg01 pressing left alt + B.
    /// </summary>
    void Generate101(bool _101, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_101)
        {GameObject go101 = Instantiate(emitter101, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go101.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("101", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 102 matches level 01Reg02 with left alt + B.
    /// </summary>
    void Generate102(bool _102, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_102)
        {GameObject go102 = Instantiate(emitter102, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go102.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("102", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 103 matches level 01Reg03 with left alt + B.
    /// </summary>
    void Generate103(bool _103, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_103)
        {GameObject go103 = Instantiate(emitter103, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go103.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("103", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 104 matches level 01Reg04 with left alt + B.
    /// </summary>
    void Generate104(bool _104, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_104)
        { GameObject go104 = Instantiate(emitter104, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go104.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("104", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 105 matches level 01Reg05 with left alt + B.
    /// </summary>
    void Generate105(bool _105, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_105)
        { GameObject go105 = Instantiate(emitter105, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go105.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("105", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 106 matches level 01Reg06 with left alt + B.
    /// </summary>
    void Generate106(bool _106, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_106)
        { GameObject go106 = Instantiate(emitter106, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go106.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("106", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 107 matches level 01Reg07 with left alt + B.
    /// </summary>
    void Generate107(bool _107, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_107)
        { GameObject go107 = Instantiate(emitter107, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go107.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("107", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 108 matches level 01Reg08 with left alt + B.
    /// </summary>
    void Generate108(bool _108, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_108)
        {GameObject go108 = Instantiate(emitter108, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go108.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("108", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 109 matches level 01Reg09 with left alt + B.
    /// </summary>
    void Generate109(bool _109, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_109)
        {GameObject go109 = Instantiate(emitter109, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go109.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("109", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 110 matches level 01Reg10. On stop, names with 1100 are rejected.
    /// </summary>
    void Generate110(bool _110, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_110)
        {GameObject go110 = Instantiate(emitter110, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go110.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("110", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 111 matches level 01Reg11 with left alt + B.
    /// </summary>
    void Generate111(bool _111, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_111)
        {GameObject go111 = Instantiate(emitter111, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go111.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("111", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 112 matches level 01Reg12, the highest alt + B code.
    /// </summary>
    void Generate112(bool _112, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_112)
        {GameObject go112 = Instantiate(emitter112, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go112.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {StopOneSpell("112", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 120 has no key and arrives only from the server. On stop, names holding 1200 are
    /// rejected.
    /// </summary>
    void Generate120(bool _120, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_120)
        {
            GameObject go120 = Instantiate(emitter120, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go120.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("120", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 121 is sent from level 01Reg01 with left alt + V.
    /// </summary>
    void Generate121(bool _121, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_121)
        {
            GameObject go121 = Instantiate(emitter121, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go121.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("121", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 122 is sent from level 01Reg02 with left alt + V.
    /// </summary>
    void Generate122(bool _122, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_122)
        {
            GameObject go122 = Instantiate(emitter122, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go122.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("122", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 123 is sent from level 01Reg03 with left alt + V.
    /// </summary>
    void Generate123(bool _123, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_123)
        {
            GameObject go123 = Instantiate(emitter123, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go123.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("123", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 124 is sent from level 01Reg04 with left alt + V.
    /// </summary>
    void Generate124(bool _124, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_124)
        {
            GameObject go124 = Instantiate(emitter124, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go124.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("124", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 125 is sent from level 01Reg05 with left alt + V.
    /// </summary>
    void Generate125(bool _125, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_125)
        {
            GameObject go125 = Instantiate(emitter125, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go125.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("125", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 126 is sent from level 01Reg06 with left alt + V.
    /// </summary>
    void Generate126(bool _126, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_126)
        {
            GameObject go126 = Instantiate(emitter126, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go126.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("126", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 127 is sent from level 01Reg07 with left alt + V.
    /// </summary>
    void Generate127(bool _127, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_127)
        {
            GameObject go127 = Instantiate(emitter127, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go127.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("127", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 128 is sent from level 01Reg08 with left alt + V.
    /// </summary>
    void Generate128(bool _128, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_128)
        {
            GameObject go128 = Instantiate(emitter128, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go128.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("128", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 129 is sent from level 01Reg09 with left alt + V.
    /// </summary>
    void Generate129(bool _129, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_129)
        {
            GameObject go129 = Instantiate(emitter129, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go129.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("129", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 130 is sent from level 01Reg10 with left alt + V.
    /// </summary>
    void Generate130(bool _130, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_130)
        {
            GameObject go130 = Instantiate(emitter130, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go130.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("130", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 131 is sent from level 01Reg11 with left alt + V.
    /// </summary>
    void Generate131(bool _131, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_131)
        {
            GameObject go131 = Instantiate(emitter131, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go131.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("131", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 132 is sent from level 01Reg12, the highest alt + V code.
    /// </summary>
    void Generate132(bool _132, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_132)
        {
            GameObject go132 = Instantiate(emitter132, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go132.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("132", spOwnId, spOwnNam);
        }
    }

    /// <summary>
    /// Code 140 comes from left alt + P. It uses the last bit of tab on the sending side.
    /// </summary>
    void Generate140(bool _140, float x, float y, float z, float t, float u, float v, float w, int spOwnId, string spOwnNam)
    {
        if (_140)
        {
            GameObject go140 = Instantiate(emitter140, new Vector3(x, y, z), new Quaternion(t, u, v, w));
            MA_SpellOwner msow = go140.GetComponent<MA_SpellOwner>();
            msow.ownerCode = spOwnId;
            msow.ownerName = spOwnNam;
        }
        else
        {
            StopOneSpell("140", spOwnId, spOwnNam);
        }
    }
    /// <summary>
    /// Destroys the Spell-tagged objects owned by spOwnID whose name contains spellToStop as a
    /// standalone number. The code is spliced into the pattern as it stands. The GenerateNN methods
    /// pass only digit strings, which have no special meaning in a regular expression.
    /// </summary>
    void StopOneSpell(string spellToStop, int spOwnID, string spOwnNa )
    {
        // Only active objects carrying the tag are returned, so a disabled effect object stays in
        // the scene.
        GameObject[] spellTab = GameObject.FindGameObjectsWithTag("Spell");
        if (spellTab != null)
        {
            foreach (GameObject item in spellTab)
            {
                // The code must stand in the name as a whole number: stopping "10" does not hit a
                // name containing "100" or "105".
                if (System.Text.RegularExpressions.Regex.IsMatch(item.name, "(?<![0-9])" + spellToStop + "(?![0-9])"))
                {
                    // Any object that passes the name test must carry MA_SpellOwner for the
                    // following read to succeed.
                    MA_SpellOwner msow = item.GetComponent<MA_SpellOwner>();
                    int ownerCod = msow.ownerCode;
                    // The owner test keeps one player's stop from removing another player's object
                    // of the same code. Two clones named for 07 are told apart only by ownerCode.
                    if (item.tag == "Spell" && spOwnID == ownerCod)
                    {
                        // Destroy is deferred to the end of the frame, so the array being looped
                        // over stays valid.
                        Destroy(item);
                    }
                }

            }
        }
    }
    /// <summary>
    /// Sends ClDB and then Out, in that order, as the application closes.
    /// </summary>
    void OnApplicationQuit()
    {
        CleanDataBase();
        SendLogoutToClients();
    }

    /// <summary>
    /// Removes the listener added in Awake. The shared connection can outlive this component and
    /// would otherwise keep calling OnExtensionResponse on a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        UnSubscribeEvents();
    }
}
