/*
 * Casts, shows and removes personal spells (aura, beam, shuttle, robot) for the local avatar and
 * mirrors those of other players, using a SmartFox server as the go-between. A launch_* or
 * MessageFromRemote call goes through PrepareSpell, which checks the level's rights and sends an
 * add or delete request. The visual is built only when an "Sp" or "SpLi" extension response
 * arrives: locally in CreateLocalAvatarSpell, or for others in CreateRemoteAvatarSpell. Shuttles
 * and robots first show a particle effect, and WaitAfterParticles or WaitABit build the object
 * after a delay. "DSp" responses and players leaving the room tear spells down by owner id or
 * name, while Update keeps beams stretched and aimed at their targets every frame.
 */
using UnityEngine;
using System;
using System.Collections;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Util;
using Sfs2X.Requests;
using Sfs2X.Entities.Variables;
using System.Collections.Generic;
using MA_SpellOwner = MA_ShuttleOwner;

/// <summary>
/// Because of ExecuteInEditMode, Awake, Start and Update also run in the editor outside play mode,
/// so the event subscription and ProcessEvents happen there too.
/// </summary>
[ExecuteInEditMode]

public class DB_PersonalSpells_03 : MonoBehaviour
{
     /// <summary>
     /// Starts as a private SmartFox instance; Awake swaps in the shared
     /// SFS2X_Connection.Connection when it is initialized, and every send and listener below goes
     /// through whichever instance this holds.
     /// </summary>
     SmartFox smartFox = new SmartFox();
     /// <summary>
     /// Holds the prefab name of the last spell launched, which is also what gets sent as the
     /// effect code.
     /// </summary>
     string spellName = string.Empty;
     /// <summary>
     /// Set only by MessageFromRemote to "remote_&lt;id&gt;"; Update aims and stretches sp2 toward
     /// the humanoid of that name, and OnUserLeaveRoom compares against it.
     /// </summary>
     string remoteName = string.Empty;
     string id = string.Empty;
     /// <summary>
     /// Name of the humanoid a received beam targets, set by CreateRemoteAvatarSpell and read in
     /// Update's spellToOther branch.
     /// </summary>
     string receivingRemName = string.Empty;
     public Texture buttonTexture;
     public GameObject spell01;
     /// <summary>
     /// When false the spell is a toggle tracked in tab; when true it is sent once and deleted
     /// after time_01 seconds, so time_01 is only read in that case.
     /// </summary>
     public bool fugace_01 = false;
     public float time_01 = 4;
     float spell01X_Offset;
     public float spell01Y_Offset = 2f;
     float spell01Z_Offset;

     public GameObject spell02;
     public bool fugace_02 = false;
     public float time_02 = 0.7f;

     /// <summary>
     /// Size of the tab BitArray built in Awake; spell numbers 1 to 4 index it, so it must stay
     /// above 4.
     /// </summary>
     public int NombreSupDePersoSpells = 6;
     public bool debug = true;

     GameObject spell;
     GameObject sp1;
     GameObject sp2;
     /// <summary>
     /// Divisors for a beam's z scale: a distance of 10 with a coefficient of 2 gives a scale of 5.
     /// Emit is used for the local beam, Recept for beams hitting the local avatar and for some
     /// external beams, Extern for beams between others.
     /// </summary>
     public float spell02LengthEmitCoeff = 1.0f;
     public float spell02LengthReceptCoeff = 1.0f;
     public float spell02LengthExternCoeff = 1.0f;
     GameObject sp3;
     /// <summary>
     /// Beam start offset; for the local avatar it is applied in the avatar's own axes through
     /// TransformPoint, for remote avatars it is added in world axes.
     /// </summary>
     public float spell02X_Offset = 0;
     public float spell02Y_Offset = 1.6f;
     public float spell02Z_Offset = 1f;
     GameObject remPlayer;
     GameObject[] remotePlayersContainer;

     /// <summary>
     /// Set by CreateRemoteAvatarSpell when a targeted beam's receiver is the local user
     /// (spellToMe) or someone else (spellToOther); both are cleared only in DeleteOwnAvatarSpell.
     /// </summary>
     public bool spellToMe = false;
     public bool spellToOther = false;
     /// <summary>
     /// Numeric id of the current beam receiver, parsed in CreateRemoteAvatarSpell and compared
     /// with the local user's id in Update.
     /// </summary>
     int receiverId;
     Vector3 sourceDir;
     Vector3 targetDir;
     Vector3 externDir;
     Vector3 offsetSpell_02;
     Vector3 relativeStartPoint;

     /// <summary>
     /// Added to the raw direction before LookRotation in Update to shift where a beam points:
     /// FromMe for the local beam, ToMe for beams hitting the local avatar, Other for beams between
     /// others.
     /// </summary>
     public Vector3 receptionCorrectionFromMe = new Vector3(0, 0, 0);
     public Vector3 receptionCorrectionToMe = new Vector3(0, 0, 0);
     public Vector3 receptionCorrectionOther = new Vector3(0, 0, 0);

     /// <summary>
     /// Must be true for MessageFromRemote to fire; FugaceShutDown sets it false, and Update's
     /// spellToOther branch uses it to pick a length coefficient.
     /// </summary>
     public bool readyToFire = true;
     public bool readyToFire_01 = true;
     public bool readyToFire_02 = true;
     public bool readyToFire_03 = true;
     public bool readyToFire_04 = true;

     Quaternion spellSourceOrientation;
     Quaternion spellTargetOrientation;
     Quaternion spellExternOrientation;


     /// <summary>
     /// Variant prefab used in place of spell03 when the owner's level code is "111111"; spell04_1
     /// plays the same role for spell04.
     /// </summary>
     public GameObject spell03_1;
     public GameObject spell03;
     public GameObject shuttleParticles; //other t, other c
     public bool fugace_03 = false;
     public float time_03 = 0.1f;
     GameObject sp3a;
     /// <summary>
     /// Delay in seconds between the shuttle particles and the shuttle itself, spent in
     /// WaitAfterParticles; timeForBot does the same for the robot.
     /// </summary>
     public float timeForShuttle = 2f;

     /// <summary>
     /// spell03X_Offset is applied along the avatar's forward axis and spell03Y_Offset along world
     /// up when the shuttle spawn point is computed.
     /// </summary>
     public float spell03X_Offset = 0.0f;
     public float spell03Y_Offset = 0.0f;
     public float spell03Z_Offset = 1.0f;

     public GameObject spell04;
     public GameObject botParticles; //other t, other c
     public bool fugace_04 = false;
     public float time_04 = 0.1f;
     GameObject sp4a;
     public float timeForBot = 2f;

     public float spell04X_Offset = 0.0f;
     public float spell04Y_Offset = 0.0f;
     public float spell04Z_Offset = 1.0f;
     public GameObject spell04_1;
     /// <summary>
     /// Added to the remote robot's spawn position in direct creation, and to the avatar's seat
     /// position in WaitAfterParticles.
     /// </summary>
     public Vector3 StLi_04_Offset = Vector3.zero;

     GameObject sp4;

     public GUISkin gSkin;
     int index = 0;
     /// <summary>
     /// One bit per spell number; true means the next PrepareSpell for that toggle spell sends an
     /// add, false means it sends a delete.
     /// </summary>
     System.Collections.BitArray tab;

     /// <summary>
     /// Refreshed from the transform each Update and used to place the local aura and beam; only y
     /// and w of the rotation are copied, so t and v keep their initial 0.
     /// </summary>
     float x = 0, y = 0, z = 0, t = 0, u = 0, v = 0, w = 0;
     /// <summary>
     /// Static, so every instance shares the level code read in Start; CheckRights reads it.
     /// </summary>
     static string levelCod = string.Empty;

     bool waiti;
     /// <summary>
     /// SimpleMove06_Anims of the last robot built by direct creation, used to cross-fade to the
     /// animation received with it.
     /// </summary>
     SimpleMove06_Anims simplMoVRobot_06; 
   
    
    public DB_PersonalSpells_03() { }
     /// <summary>
     /// Subscribes before any Update, so ProcessEvents can deliver responses from the first frame;
     /// all bits start true, so the first press of each toggle spell sends an add.
     /// </summary>
     void Awake()
     {
          if (SFS2X_Connection.IsInitialized)
          {
               smartFox = SFS2X_Connection.Connection;              
          }
          SubscribeEvents();
          tab = new System.Collections.BitArray(NombreSupDePersoSpells);
          for (int i = 0; i < tab.Length; i++)
          {
               tab[i] = true;
          }
     }
     /// <summary>
     /// Listens for extension responses and room exits; UnSubscribeEvents must remove the same pair
     /// of handlers.
     /// </summary>
     private void SubscribeEvents()
     {
          smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
          smartFox.AddEventListener(SFSEvent.USER_EXIT_ROOM, OnUserLeaveRoom);
     }
     void UnSubscribeEvents()
     {
          smartFox.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
          smartFox.RemoveEventListener(SFSEvent.USER_EXIT_ROOM, OnUserLeaveRoom);

     }
     /// <summary>
     /// levelCod is copied here rather than in Awake; being static, the last instance to run Start
     /// sets it for all.
     /// </summary>
     void Start ()
    {
          levelCod = StaticSwitches.levelCode; // normalement execution après awake()...
     }
   
    /// <summary>
    /// Pumps queued SmartFox events on the main thread, then, for each humanoid found by the last
    /// CreateRemoteAvatarSpell, stretches and turns the beams involved. A beam's z scale is a
    /// distance divided by a coefficient, and its rotation looks along the target direction plus a
    /// correction vector.
    /// </summary>
    void Update()
    {
          if (smartFox != null)
          {
               smartFox.ProcessEvents();
          }

          x = this.transform.position.x; y = this.transform.position.y; z = this.transform.position.z; u = transform.rotation.y; w = transform.rotation.w;

          // remotePlayersContainer stays null until the first CreateRemoteAvatarSpell and holds
          // the humanoids found then; destroyed entries are skipped.
          if (remotePlayersContainer != null)
          {
               foreach (GameObject go in remotePlayersContainer)
               {
                    if (!go)
                    {
                         continue;
                    }
                    string rn = go.transform.name;
                    if (rn == remoteName)                  // mise à jour du spell actuel également //  
                    {                                                  
                         
                         // Example: avatars 8 units apart with spell02LengthEmitCoeff 2 give sp2 a
                         // z scale of 4.
                         if (sp2)
                         {
                              Vector3 tmp = sp2.transform.localScale;
                              tmp.z = Vector3.Distance(this.transform.position, go.transform.position) / spell02LengthEmitCoeff;
                              sp2.transform.localScale = tmp;

                              targetDir = (go.transform.position - this.transform.position) + receptionCorrectionFromMe;
                              spellTargetOrientation = Quaternion.LookRotation(targetDir);
                              sp2.transform.rotation = spellTargetOrientation;

                         }
                    }
                    if (spellToMe) // whatever's the remote avatar sends the beam on the local avatar
                    {
                         // Every humanoid is searched for a child named "150(Clone)", the name
                         // Unity gives an instance of a prefab named "150", and any such beam is
                         // aimed at the local avatar.
                         Transform receivedBeam = go.transform.Find("150(Clone)");
                         if (receivedBeam)
                         {
                              Vector3 tmp = receivedBeam.transform.localScale;
                              tmp.z = Vector3.Distance(go.transform.position, this.transform.position) / spell02LengthReceptCoeff;
                              receivedBeam.transform.localScale = tmp;

                              sourceDir = (this.transform.position - go.transform.position) + receptionCorrectionToMe;
                              spellSourceOrientation = Quaternion.LookRotation(sourceDir);
                              receivedBeam.transform.rotation = spellSourceOrientation;

                         }
                    }
                    if (spellToOther)
                    {
                         if (sp2)
                         {
                              // Only the humanoid named receivingRemName is used as the far end,
                              // and the length is measured from sp2's own position rather than
                              // from this avatar.
                              if (rn == receivingRemName)
                              {
                                   Vector3 tmp = sp2.transform.localScale;
                                   if (receiverId != smartFox.MySelf.Id) // the beam is not for the local robot
                                   {
                                        if (readyToFire) // the avatar is ready to fire (no beam was sent to it)
                                        {
                                             tmp.z = Vector3.Distance(sp2.transform.position, go.transform.position) / spell02LengthExternCoeff;
                                        }
                                        else // the avatar is not ready to fire // the beam is not for the local robot
                                        {
                                             tmp.z = Vector3.Distance(sp2.transform.position, go.transform.position) / spell02LengthReceptCoeff;
                                        }
                                   }
                                   else
                                   {
                                        tmp.z = Vector3.Distance(sp2.transform.position, go.transform.position) / spell02LengthExternCoeff;
                                   }
                                   sp2.transform.localScale = tmp;

                                   externDir = (go.transform.position - sp2.transform.position) + receptionCorrectionOther;
                                   spellExternOrientation = Quaternion.LookRotation(externDir);
                                   sp2.transform.rotation = spellExternOrientation;
                              }
                         }
                    }
               }
          }
    }
     /// <summary>
     /// Maps the static level code to one of the Rights arrays and scans it for the spell name,
     /// returning true at the first match. Any level code containing "01Reg", such as "A01RegB", is
     /// treated as "01Reg"; an empty code uses the zero array; a code matching no case returns
     /// false.
     /// </summary>
     bool CheckRights(string spell)
     {
          bool answ = false;
          string levCod;

          string[] gmSpellArray = Rights.spellArrayGM;
          string[] rcSpellArray = Rights.spellArrayRC;
          string[] alphaSpellArray = Rights.spellArrayAlpha;
          string[] lambdaSpellArray = Rights.spellArrayLambda;
          string[] zeroSpellArray = Rights.spellArrayZero; //  privilège gratuit: aura en permanence sur tout le jeu

          if (levelCod.Contains("01Reg")) // provisoire, le temps que le schéma des levelcode ne soit fixé de façon définitive
          {
               levCod = "01Reg";
          }
          else
          {
               levCod = levelCod;
          }

          switch (levCod)
          {
               case "" :
                    for (int i = 0; i < zeroSpellArray.Length; i++)
                    {
                         if (zeroSpellArray[i] == spell)
                         {
                              answ = true;
                              return answ;
                         }
                    }
                    break;
               case "111111" :
                    for (int i = 0; i < gmSpellArray.Length; i++)
                    {
                         if (spell == gmSpellArray[i])
                         {
                              answ = true;
                              return answ;
                         }
                    }
                    break;
               case "01Reg":
                    for (int i = 0; i < rcSpellArray.Length; i++)
                    {
                         if (rcSpellArray[i] == spell)
                         {
                              answ = true;
                              return answ;
                         }
                    }
                    break;
               case "001":
                    for (int i = 0; i < alphaSpellArray.Length; i++)
                    {
                         if (alphaSpellArray[i] == spell)
                         {
                              answ = true;
                              return answ;
                         }
                    }
                    break;
               case "123456":
                    for (int i = 0; i < lambdaSpellArray.Length; i++)
                    {
                         if (lambdaSpellArray[i] == spell)
                         {
                              answ = true;
                              return answ;
                         }
                    }
                    break;

          } // fin du switch
          return answ;
     }
     /// <summary>
     /// Fires the beam at the avatar "remote_&lt;id&gt;" only while readyToFire is true; setting
     /// remoteName first lets Update aim the local beam at that avatar once it is created. The id
     /// parameter, not the field, is sent as the destination.
     /// </summary>
     public void MessageFromRemote(string message, string id)
     {
          if (readyToFire)
          {
               remoteName = "remote_" + id;
               spellName = spell02.name;
               PrepareSpell(spellName, id, 2, this.fugace_02, this.time_02);
          }
     }
     /// <summary>
     /// Robot, aura and shuttle launches send an empty destination, which the "Sp" handler replaces
     /// with the owner's id when it comes back empty.
     /// </summary>
     public void launch_robot()
     {
          spellName = spell04.name; // à passer si je crée des spells named différents en fonction de leurs spell_codes
          PrepareSpell(spellName, string.Empty, 4, this.fugace_04, this.time_04);
     }

     public void launch_aura()
     {
          spellName = spell01.name;
          PrepareSpell(spellName, string.Empty, 1, this.fugace_01, this.time_01);
     }
     /// <summary>
     /// Sends the id field as the destination, unlike MessageFromRemote, which passes its argument.
     /// </summary>
     public void launch_ray()
     {
          spellName = spell02.name;
          PrepareSpell(spellName, id, 2, this.fugace_02, this.time_02);
     }
     public void launch_shuttle()
     {
          spellName = spell03.name;
          PrepareSpell(spellName, string.Empty, 3, this.fugace_03, this.time_03);
     }

     /// <summary>
     /// Does nothing if CheckRights rejects the spell. A toggle spell alternates: with tab[spellNr]
     /// true it sends an add and clears the bit, otherwise it sends a delete and sets it, so
     /// presses go add, delete, add. A fugace spell is sent every time and a coroutine deletes it
     /// after time seconds, without touching tab.
     /// </summary>
     void PrepareSpell(string spell, string toRemoteId, int spellNr, bool fugace, float time)
     {
          if (CheckRights(spell))
          {
               if (!fugace)
               {
                    if (tab[spellNr])
                    {
                         SendNetworkPersonalSpell(spell, toRemoteId);
                         tab[spellNr] = false;
                    }
                    else
                    {
                         DeleteNetworkPersonalSpell(spell);
                         tab[spellNr] = true;
                    }
               }
               else // si spell fugace (ex: shuttle , bot, ray)
               {
                    SendNetworkPersonalSpell(spell, toRemoteId);
                    StartCoroutine(FugaceShutDown(time, spell));
               }
          }
     }
     /// <summary>
     /// Deletes by prefab name after the delay, then clears readyToFire, which blocks later
     /// MessageFromRemote calls while it stays false.
     /// </summary>
     IEnumerator FugaceShutDown(float time, string spell)
     {
          yield return new WaitForSeconds(time);
          DeleteNetworkPersonalSpell(spell);
          readyToFire = false;
     }


     /// <summary>
     /// Add request without a target under the "AdSp" command; PrepareSpell uses the two-argument
     /// form instead.
     /// </summary>
     void SendNetworkPersonalSpell(string effect)
     {
          SFSObject dataObject = new SFSObject();
          dataObject.PutUtfString("cmd", "AdSp");
          dataObject.PutUtfString("effect", effect);
          smartFox.Send(new ExtensionRequest("AdSp", dataObject));
     }
     /// <summary>
     /// Add request with a destination under "AdTSp"; the destination may be empty, as it is for
     /// aura, shuttle and robot.
     /// </summary>
     void SendNetworkPersonalSpell(string effect, string destinary)
     {
          SFSObject dataObject = new SFSObject();
          dataObject.PutUtfString("cmd", "AdTSp");
          dataObject.PutUtfString("effect", effect);
          dataObject.PutUtfString("destinary", destinary);
          smartFox.Send(new ExtensionRequest("AdTSp", dataObject));
     }
     /// <summary>
     /// Asks for removal by effect name only; the "DSp" handler below is what removes the visuals
     /// locally.
     /// </summary>
     void DeleteNetworkPersonalSpell(string effect)
     {
          SFSObject dataObject = new SFSObject();
          dataObject.PutUtfString("cmd", "DlSp");
          dataObject.PutUtfString("effect", effect);
          smartFox.Send(new ExtensionRequest("DlSp", dataObject));
     }

     /// <summary>
     /// Reads the command and its parameters from every extension response; commands other than
     /// "Sp", "DSp" and "SpLi" are ignored. "Sp" builds the spell at once, "SpLi" waits two seconds
     /// and builds a remote spell directly without particles, and "DSp" removes by effect and
     /// owner.
     /// </summary>
     public void OnExtensionResponse(BaseEvent evt)
     {
          string cmd = (string)evt.Params["cmd"];
          ISFSObject dataObject = (SFSObject)evt.Params["params"];  // fonction GetSFSOBject() (SFSObject)
          switch (cmd)
          {
               case "Sp":
                    string effect = dataObject.GetUtfString("effect");
                    int spOwnerid = dataObject.GetInt("sid");
                    string spOwnerName = dataObject.GetUtfString("snme");

                    int link = dataObject.GetInt("linked");

                    string spellReceiverId = dataObject.GetUtfString("destinary");
                    // An empty destination becomes the owner's id as a string, e.g. sid 42 gives
                    // "42", so CreateRemoteAvatarSpell receives a parseable id.
                    if (spellReceiverId.Equals(string.Empty))
                    {
                         spellReceiverId += spOwnerid;
                    }
                    string spLC = dataObject.GetUtfString("levelcode");

                    string lastAnim = null;
                    // The owner's client builds its local copy here; only another player's spell
                    // goes on to CreateRemoteAvatarSpell (the hidden "remote_<own id>" gets none).
                    if (spOwnerid == smartFox.MySelf.Id)
                    {               
                         CreateLocalAvatarSpell(effect, spOwnerid, spOwnerName, spLC);
                    }

                    Vector3 tempPosition;
                    Quaternion tempRotation;

                    tempPosition = Vector3.zero;
                    tempRotation = Quaternion.identity;

                    // False makes CreateRemoteAvatarSpell show the shuttle or robot particles
                    // first and build the object after the delay.
                    bool directCreation = false;

                    if (spOwnerid != smartFox.MySelf.Id)
                         CreateRemoteAvatarSpell(effect, spOwnerid, spOwnerName, spellReceiverId, link, directCreation, spLC, lastAnim, tempPosition, tempRotation);

                    break;
               case "DSp":
                    string effdel = dataObject.GetUtfString("effect");
                    int spOwnId = dataObject.GetInt("sid");
                    string spownNam = dataObject.GetUtfString("snme");
                    // détruit la spell localement
                    DeleteOwnAvatarSpell(effdel, spOwnId, spownNam);
                    break;

               case "SpLi":
                    string effectSpellLink = dataObject.GetUtfString("effect");
                    int spellOwnerId = dataObject.GetInt("sid");
                    string spellOwnerName = dataObject.GetUtfString("snme");
                    int linked = dataObject.GetInt("linked");
                    string stlidest = dataObject.GetUtfString("destinary");
                    string spLCo = dataObject.GetUtfString("levelcode");
                    string anim_Last = dataObject.GetUtfString("last_rb_anim"); // seulement si stuff type robot...

                    Vector3 spell_Position;
                    Quaternion spell_Rotation;

                    // The owner's own client skips this, since it already built the object in
                    // CreateLocalAvatarSpell.
                    if (spellOwnerId != smartFox.MySelf.Id)
                    {
                         if (linked == 2) // le spell_stuff doit être linked mais pas au pilote
                         {
                              // Position comes from X, Y, Z and the quaternion is built from T, U,
                              // V, W in x, y, z, w order.
                              float xx = dataObject.GetFloat("X");
                              float yy = dataObject.GetFloat("Y");
                              float zz = dataObject.GetFloat("Z");
                              float tt = dataObject.GetFloat("T");
                              float uu = dataObject.GetFloat("U");
                              float vv = dataObject.GetFloat("V");
                              float ww = dataObject.GetFloat("W");

                              spell_Position = new Vector3(xx, yy, zz);
                              spell_Rotation = new Quaternion(tt, uu, vv, ww);
                         }
                         else  // le spell_stuff doit être linked ou pas .. mais pas de transform à envoyer
                         {
                              spell_Position = Vector3.zero;
                              spell_Rotation = Quaternion.identity;
                         }
                         // The two-second wait runs before the object is built, and each response
                         // starts its own coroutine.
                         StartCoroutine(WaitABit(2.0f, effectSpellLink, spellOwnerId, spellOwnerName, stlidest, linked, spLCo, anim_Last, spell_Position, spell_Rotation) );
                    }
                    break;
          }     
     }
     /// <summary>
     /// Passes everything through to CreateRemoteAvatarSpell with directCreation true, so no
     /// particles are shown and the received transform and animation apply at once.
     /// </summary>
     IEnumerator WaitABit(float sec, string ef, int spellOwnId, string spellOwnName, string spellReceivId, int link, string rmlvlCod, string lastAnim, Vector3 spl_Pos, Quaternion spl_Rot)
     {
          yield return new WaitForSeconds(sec);          
          bool directCreation = true;
          CreateRemoteAvatarSpell(ef, spellOwnId, spellOwnName, spellReceivId, link, directCreation, rmlvlCod, lastAnim, spl_Pos, spl_Rot );
     }

     /// <summary>
     /// Builds the local avatar's copy of a spell from its effect code; codes other than the four
     /// below do nothing. Aura and beam are parented to this avatar and tagged with their owner
     /// through MA_SpellOwner, which DeleteOwnAvatarSpell relies on. Shuttle and robot only show
     /// particles, send their spawn transform to others, and are built after a delay.
     /// </summary>
     void CreateLocalAvatarSpell(string effect, int spellOwnerId, string spellOwnerName, string ownerLevelCode)
     {
          switch (effect)
          {
               case "141": // aura
                    sp1 = Instantiate(spell01, new Vector3(x + spell01X_Offset, y + spell01Y_Offset, z + spell01Z_Offset), new Quaternion(t, u, v, w));
                    // The spawn rotation built from t, u, v, w is replaced by the avatar's full
                    // rotation.
                    sp1.transform.rotation = this.transform.rotation;
                    sp1.transform.parent = this.transform;
                    MA_SpellOwner auraOwner = sp1.GetComponent<MA_SpellOwner>(); auraOwner.ownerCode = spellOwnerId; auraOwner.ownerName = spellOwnerName;
                    break;
               case "150": //rayon
                    offsetSpell_02 = new Vector3(spell02X_Offset, spell02Y_Offset, spell02Z_Offset);
                    // Example: with offsets (0, 1.6, 1) and an unscaled avatar, the beam starts
                    // 1.6 above and 1 ahead of it in its own axes.
                    relativeStartPoint = this.transform.TransformPoint(offsetSpell_02);
                    sp2 = Instantiate(spell02, relativeStartPoint, new Quaternion(t, u, v, w));

                    sp2.transform.position = relativeStartPoint;
                    sp2.transform.parent = this.transform;

                    MA_SpellOwner beamOwner = sp2.GetComponent<MA_SpellOwner>(); beamOwner.ownerCode = spellOwnerId; beamOwner.ownerName = spellOwnerName;
                    break;
               case "151": // shuttle
                    int sp_Code = 151;
                    int link = 0;

                    // With both offsets at their default of 0, the particles appear at the
                    // avatar's position.
                    Vector3 sp3_Pos = this.transform.position + (this.transform.forward * spell03X_Offset) + (Vector3.up * spell03Y_Offset);
                    Quaternion sp3_Rot = this.transform.rotation;

                    sp3a = Instantiate(shuttleParticles, sp3_Pos, sp3_Rot);
                    // The spawn transform goes out now, before the wait, rather than when the
                    // shuttle is built.
                    SendSpellTransformDataAtCreation("151", sp3_Pos, sp3_Rot);
                    // link 0 means the shuttle built after timeForShuttle seconds seats nobody;
                    // the robot below follows the same pattern.
                    StartCoroutine(WaitAfterParticles(timeForShuttle, sp3_Pos , sp3_Rot, sp_Code, spellOwnerId, spellOwnerName, link, ownerLevelCode));
                    break;

               case "152" : // robot
                    int sp_Code2 = 152;
                    int link2 = 0;

                    Vector3 sp4_Pos = this.transform.position + (this.transform.forward * spell04X_Offset) + (Vector3.up * spell04Y_Offset);
                    Quaternion sp4_Rot = this.transform.rotation;
                    sp4a = Instantiate(botParticles, sp4_Pos, sp4_Rot);
                    SendSpellTransformDataAtCreation("152", sp4_Pos, sp4_Rot);
                    StartCoroutine(WaitAfterParticles(timeForBot, sp4_Pos, sp4_Rot, sp_Code2, spellOwnerId, spellOwnerName, link2, ownerLevelCode));

                    break;
          }
     }
     /// <summary>
     /// Packs the spawn position and rotation as seven floats, together with the spell code and
     /// link 2, under the "SpSt" command; anim is always sent empty from here.
     /// </summary>
     void SendSpellTransformDataAtCreation(string sp, Vector3 sp_pos, Quaternion sp_rot)
     {
          string anim = string.Empty;

          float x = sp_pos.x;
          float y = sp_pos.y;
          float z = sp_pos.z;

          float t = sp_rot.x;
          float u = sp_rot.y;
          float v = sp_rot.z;
          float w = sp_rot.w;

          int link = 2;

          SFSObject dataObject = new SFSObject(); // pas d'allocation de mémoire à chaque envoi .. Voir SFSObject.NewInstance();
               dataObject.PutUtfString("cmd", "SpSt"); dataObject.PutUtfString("anim", anim); dataObject.PutUtfString("spellCode", sp);
               // on envoit les spell_pos car la position initiale du robot n'est pas celle du modele du robot
               dataObject.PutFloat("x", x); dataObject.PutFloat("y", y); dataObject.PutFloat("z", z);
               dataObject.PutFloat("t", t); dataObject.PutFloat("u", u); dataObject.PutFloat("v", v); dataObject.PutFloat("w", w);
               dataObject.PutInt("link", link);
          smartFox.Send(new ExtensionRequest("SpSt", dataObject));
     }

     /// <summary>
     /// Builds another player's spell on the humanoid named "remote_&lt;owner id&gt;". It first
     /// records who a targeted beam is for, unless the receiver is "z", then refreshes
     /// remotePlayersContainer, which Update also iterates. Aura and beam get their offsets in
     /// world axes and are parented to the avatar. Shuttle and robot either show particles and
     /// wait, or, with directCreation, are built at once and then seated or positioned according to
     /// link.
     /// </summary>
     void CreateRemoteAvatarSpell(string effect, int spellOwnerId, string spellOwnerName, string spellReceiverId, int link, bool directCreation, string rmlvlcode, string last_Anim, Vector3 spl_Pos, Quaternion spl_Rot)
     {
          if (spellReceiverId != "z") // le spell_Code n'est pas un spell_Target_Code
          {
               receivingRemName = "remote_" + spellReceiverId; // remote_name du personnage qui reçoit le ray-target
               // int.Parse throws on anything that is neither a number nor "z", and the spell is
               // then not built.
               receiverId = int.Parse(spellReceiverId);        // remote_id du personnage qui reçoit le ray-target
               if (receiverId == smartFox.MySelf.Id)
               {
                    spellToMe = true; // le ray-target doit cibler le personnage localement controllé
               }
               else
               {
                    spellToOther = true; // le ray-target doit cibler tout personnage réseau (distinct du personnage localement controllé)
               }
          }

          // The array is kept in a field, so Update keeps tracking these same humanoids until the
          // next call.
          remotePlayersContainer = GameObject.FindGameObjectsWithTag("Humanoid");
          int remoteCount = remotePlayersContainer.Length;

          if (remotePlayersContainer != null)
          {
               foreach (GameObject go in remotePlayersContainer)
               {
                    string rn = go.transform.name;
                    if (rn == "remote_" + spellOwnerId)
                    {
                         // remPlayer is a field that WaitAfterParticles reads later to seat the
                         // avatar, so it holds the avatar found by the most recent call.
                         remPlayer = GameObject.Find(rn); // remPlayer is a GameObject variable, by the way....

                         if (remPlayer != null)
                         {
                              float posX = remPlayer.transform.position.x;
                              float posY = remPlayer.transform.position.y;
                              float posZ = remPlayer.transform.position.z;

                              float rotX = remPlayer.transform.rotation.x;
                              float rotY = remPlayer.transform.rotation.y;
                              float rotZ = remPlayer.transform.rotation.z;
                              float rotW = remPlayer.transform.rotation.w;

                              switch (effect)
                              {
                                   case "141": //aura
                                        // Offsets are added in world axes here, unlike the local
                                        // aura, and the rotation comes from the remote avatar.
                                        sp1 = Instantiate(spell01, new Vector3(posX + spell01X_Offset, posY + spell01Y_Offset, posZ + spell01Z_Offset), new Quaternion(rotX, rotY, rotZ, rotW));
                                        sp1.transform.parent = remPlayer.transform;

                                        MA_SpellOwner auraOwner = sp1.GetComponent<MA_SpellOwner>(); auraOwner.ownerCode = spellOwnerId; auraOwner.ownerName = spellOwnerName;
                                        break;

                                   case "150": //rayon
                                        sp2 = Instantiate(spell02, new Vector3(posX + spell02X_Offset, posY + spell02Y_Offset, posZ + spell02Z_Offset), new Quaternion(rotX, rotY, rotZ, rotW));
                                        sp2.transform.parent = remPlayer.transform;

                                        MA_SpellOwner beamOwner = sp2.GetComponent<MA_SpellOwner>(); beamOwner.ownerCode = spellOwnerId; beamOwner.ownerName = spellOwnerName;

                                        break;

                                   case "151": // shuttle
                                        int sp_cd1 = 151;

                                        Vector3 sp3_Pos = remPlayer.transform.position + (remPlayer.transform.forward * spell03X_Offset) + (Vector3.up * spell03Y_Offset);
                                        Quaternion sp3_Rot = remPlayer.transform.rotation;

                                        // Without direct creation the flow matches the local
                                        // shuttle: particles now, the shuttle after timeForShuttle
                                        // seconds.
                                        if (!directCreation)
                                        {
                                             sp3a = Instantiate(shuttleParticles, sp3_Pos, sp3_Rot);
                                             StartCoroutine(WaitAfterParticles(timeForShuttle, sp3_Pos, sp3_Rot, sp_cd1, spellOwnerId, spellOwnerName, link, rmlvlcode));
                                        }
                                        else
                                        {
                                             // Level code "111111" selects the spell03_1 variant;
                                             // any other code uses spell03.
                                             if (rmlvlcode == "111111")
                                             {
                                                  sp3 = Instantiate(spell03_1, sp3_Pos, sp3_Rot);
                                             }
                                             else
                                             {
                                                  sp3 = Instantiate(spell03, sp3_Pos, sp3_Rot);
                                             }
                                             MA_SpellOwner shuttleOwner = sp3.GetComponent<MA_SpellOwner>(); shuttleOwner.ownerCode = spellOwnerId; shuttleOwner.ownerName = spellOwnerName;
                                             if (link == 1) // the shuttle is linked to the avatar, we have to use it to seat the humanoid 
                                             {
                                                  Transform pas = sp3.transform.Find("PilotSeat");
                                                  if (pas != null)
                                                  {
                                                       // The avatar is moved onto the seat first, then the
                                                       // shuttle is parented to the avatar so it follows
                                                       // the avatar's movement.
                                                       remPlayer.transform.position = pas.transform.position;
                                                       remPlayer.transform.rotation = pas.transform.rotation;
                                                       sp3.transform.parent = remPlayer.transform;
                                                  }                                                
                                             }
                                             else if(link == 2) // le spell_stuff doit être linked mais au pilote
                                             {
                                                  // link 2 places the shuttle at the transform
                                                  // received with the response.
                                                  sp3.transform.position = spl_Pos;
                                                  sp3.transform.rotation = spl_Rot;
                                             }
                                        }                                           
                                        break;

                                   case "152": // robot

                                        int sp_cd2 = 152;

                                        Vector3 sp4_Pos = remPlayer.transform.position + (remPlayer.transform.forward * spell04X_Offset) + (Vector3.up * spell04Y_Offset);
                                        Quaternion sp4_Rot = remPlayer.transform.rotation;

                                        if (!directCreation)
                                        {
                                             sp4a = Instantiate(botParticles, sp4_Pos, sp4_Rot);
                                             // The robot waits timeForBot here, as the local robot
                                             // does, so remote and local clients stay in step.
                                             StartCoroutine(WaitAfterParticles(timeForBot, sp4_Pos, sp4_Rot, sp_cd2, spellOwnerId, spellOwnerName, link, rmlvlcode));
                                        }
                                        else
                                        {
                                             if (rmlvlcode == "111111")
                                             {
                                                  // StLi_04_Offset is added to the spawn position only
                                                  // in this direct path.
                                                  sp4 = Instantiate(spell04_1, sp4_Pos + StLi_04_Offset, sp4_Rot);
                                             }
                                             else
                                             {
                                                  sp4 = Instantiate(spell04, sp4_Pos + StLi_04_Offset, sp4_Rot);
                                             }

                                             MA_SpellOwner robotOwner = sp4.GetComponent<MA_SpellOwner>(); robotOwner.ownerCode = spellOwnerId; robotOwner.ownerName = spellOwnerName;

                                             NetworkTransformReceiver trHumoidGivRcv = remPlayer.GetComponent<NetworkTransformReceiver>();
                                             NetworkTransformReceiver trRobotGivRcv =  sp4.GetComponent<NetworkTransformReceiver>();

                                             if (link == 1) // the robot is linked to the avatar, we have to use it to seat the humanoid 
                                             {
                                                  Transform pas = sp4.transform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Spine3/Bip01 Neck/Bip01 Head/PilotSeat");
                                                  if (pas != null)
                                                  {
                                                       // Network updates switch from the humanoid to the
                                                       // robot: the avatar's receiver is disabled, the
                                                       // robot's starts receiving, and the owner is asked
                                                       // to send the robot's transform.
                                                       trHumoidGivRcv.enabled = false;

                                                       if (trRobotGivRcv != null)
                                                       {
                                                            trRobotGivRcv.enabled = true;
                                                            trRobotGivRcv.StartReceiving();
                                                            ForceRemoteRobotToSendTransform(spellOwnerId);
                                                       }
                                                       else
                                                       {
                                                            Debug.Log("robNtwkTrRcv n'existe pas");
                                                       }
                                                       remPlayer.transform.position = pas.transform.position;
                                                       remPlayer.transform.rotation = pas.transform.rotation;
                                                       // The avatar is parented to the seat on the head
                                                       // bone, so it follows the robot's animation.
                                                       remPlayer.transform.parent = pas.transform;
                                                  }
                                                  else
                                                  {
                                                       Debug.Log("DONT FIND (1) the pilotSeat");
                                                  }
                                             }

                                             else
                                             {
                                                  remPlayer.transform.parent = null; // l'avatar censé se lier au spell (quand linked = 2, car "0" ou "1")
                                                  // The robot prefab must carry a
                                                  // NetworkTransformReceiver for this line; the
                                                  // humanoid receives its own transform again.
                                                  trRobotGivRcv.enabled = false;
                                                  trHumoidGivRcv.enabled = true;
                                                  if (link == 2) // le spell_stuff doit être linked mais au pilote, au dessus on avait 1...
                                                  {
                                                       sp4.transform.position = spl_Pos;
                                                       sp4.transform.rotation = spl_Rot;

                                                       simplMoVRobot_06 = sp4.GetComponent<SimpleMove06_Anims>();
                                                       // Cross-fades to the animation name sent in the
                                                       // "SpLi" response; "Sp" responses pass a null name
                                                       // but never reach this path, because they pass
                                                       // directCreation false.
                                                       simplMoVRobot_06.GetComponent<Animation>().CrossFade(last_Anim);
                                                  }
                                             }                                           
                                        }
                                        break; 
                              }
                         }
                    }
               }
          }
     }
     /// <summary>
     /// After waiti seconds, builds the shuttle or robot at the given transform, choosing the
     /// variant prefab for level code "111111" and tagging the owner. With link 1 it seats
     /// remPlayer, the avatar last found by CreateRemoteAvatarSpell; local creations pass link 0
     /// and seat nobody.
     /// </summary>
     IEnumerator WaitAfterParticles(float waiti, Vector3 pos, Quaternion rot, int spellType, int spellOwnerId, string spellOwnerName, int link, string ownerLevelCode)
     {
          yield return new WaitForSeconds(waiti);

          switch (spellType)
          {
               case 151: //shuttle
                    if (ownerLevelCode == "111111")
                    {
                         sp3 = Instantiate(spell03_1, pos, rot);
                    }
                    else
                    {
                         sp3 = Instantiate(spell03, pos, rot);
                    }
                    MA_SpellOwner shuttleOwner = sp3.GetComponent<MA_SpellOwner>(); shuttleOwner.ownerCode = spellOwnerId; shuttleOwner.ownerName = spellOwnerName;

                    if (link == 1) // the shuttle is linked to the avatar, we have to use it to seat the humanoid 
                    {
                         Transform pas = sp3.transform.Find("PilotSeat");
                         if (pas != null)
                         {
                              remPlayer.transform.position = pas.transform.position;
                              remPlayer.transform.rotation = pas.transform.rotation;
                              sp3.transform.parent = remPlayer.transform;
                         }
                         else
                         {
                              Debug.Log("DONT FIND (2) the pilotSeat");
                         }
                    }
                    break;

               case 152: // napalm robot

                    if (ownerLevelCode == "111111")
                    {
                         sp4 = Instantiate(spell04_1, pos, rot);
                    }
                    else
                    {
                         sp4 = Instantiate(spell04, pos, rot);
                    }

                    MA_SpellOwner robotOwner = sp4.GetComponent<MA_SpellOwner>(); robotOwner.ownerCode = spellOwnerId; robotOwner.ownerName = spellOwnerName;

                    if (link == 1) // the robot is linked to the avatar, we have to use it to seat the humanoid 
                    {
                         Transform pas = sp4.transform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Spine3/Bip01 Neck/Bip01 Head/PilotSeat");
                         if (pas != null)
                         {
                              // Here, unlike the shuttle, the avatar becomes the child, and it is
                              // placed at the seat plus StLi_04_Offset.
                              remPlayer.transform.parent = pas.transform;
                              remPlayer.transform.position = pas.transform.position + StLi_04_Offset;
                              remPlayer.transform.rotation = pas.transform.rotation;
                         }
                    }
                    break;
          }
     }
     /// <summary>
     /// Sends an object message with "_cmd" set to "r" to the one user whose robot the local client
     /// now tracks.
     /// </summary>
     void ForceRemoteRobotToSendTransform(int unit_Id)
     {
          User user = smartFox.UserManager.GetUserById(unit_Id);
          List<User> users = new List<User>();
               users.Add(user);

          SFSObject dataObject = new SFSObject();
               dataObject.PutUtfString("_cmd", "r");

          smartFox.Send(new ObjectMessageRequest(dataObject, null, users));
     }
     
     /// <summary>
     /// Handles a "DSp" response for any owner: gathers every object tagged AvSpell, myShuttle or
     /// myRobot and removes those whose name contains the effect code and whose MA_SpellOwner
     /// matches the owner by id or by name. Names match by substring, so "151" matches
     /// "151(Clone)". AvSpell objects are destroyed at once, a shuttle first releases any seated
     /// player, and a robot is destroyed half a second later. A match also clears both beam-target
     /// flags.
     /// </summary>
     void DeleteOwnAvatarSpell(string eff, int spOwnerId, string spOwnerName)
     {
          GameObject[] avSpells = GameObject.FindGameObjectsWithTag("AvSpell");
          GameObject[] shuttles = GameObject.FindGameObjectsWithTag("myShuttle");
          GameObject[] robots = GameObject.FindGameObjectsWithTag("myRobot");
          // The three arrays are joined end to end: with 2 spells, 1 shuttle and 1 robot, shuttles
          // start at index 2 and robots at index 3.
          GameObject[] gos = new GameObject[avSpells.Length + shuttles.Length + robots.Length];

          avSpells.CopyTo(gos, 0);
          shuttles.CopyTo(gos, avSpells.Length);
          robots.CopyTo(gos, avSpells.Length + shuttles.Length);

          if (gos != null)
          {
               foreach (GameObject go in gos)
               {
                    if (go.name.Contains(eff))
                    {
                         // Every tagged object whose name contains the code must carry
                         // MA_SpellOwner.
                         MA_SpellOwner owner = go.GetComponent<MA_SpellOwner>();
                         string gameObjectOwnerName = owner.ownerName;
                         int GameObjectOwnerId = owner.ownerCode;

                         if (go.tag == "AvSpell" || go.tag == "myShuttle" || go.tag == "myRobot")
                         {                             
                              if (spOwnerId == GameObjectOwnerId || gameObjectOwnerName == spOwnerName)
                              {
                                   if (go.tag == "AvSpell")
                                   {
                                        Destroy(go);
                                   }

                                   if (go.tag == "myShuttle")
                                   {
                                        // on cherche à savoir si il y a un personnage dans le spell
                                        Instantiate(shuttleParticles, go.transform.position, go.transform.rotation);
                                        // The seat component is looked up among the shuttle's
                                        // children.
                                        DB_SeatOnMyOwnShuttle s = go.GetComponentInChildren<DB_SeatOnMyOwnShuttle>();

                                        if (s.seatBusy)
                                        {
                                             s.MakeThePlayerFree();
                                        }

                                        Destroy(go);
                                   }

                                   else if (go.tag == "myRobot")
                                   {
                                        Instantiate(botParticles, go.transform.position, go.transform.rotation);

                                        DB_SeatOnMyOwnRobot s = go.GetComponentInChildren<DB_SeatOnMyOwnRobot>();

                                        if (s.seatBusy)
                                        {
                                             // This unparents this component's own transform, not
                                             // the robot's.
                                             transform.parent = null;
                                             if (spOwnerId == smartFox.MySelf.Id) // c'est moi donc j'utilise player_28
                                             {
                                                  s.OffSeat();
                                             }
                                             else
                                             {
                                                  s.OffSeat(spOwnerId); // c'est pas moi ...
                                             }

                                             // With a seated robot, the global interface
                                             // controller is told the robot is gone.
                                             GameObject globalInterf = GameObject.FindWithTag("GlobalInterfaceController");
                                             GlobalInterfaceController GIC_CS = globalInterf.GetComponent<GlobalInterfaceController>();
                                             GIC_CS.MAJ_Delete_Robot();
                                        }

                                        // The robot is destroyed after 0.5 s rather than at once,
                                        // after its seat has been released.
                                        StartCoroutine(delayBeforeDestroying(0.5f, go));
                                   }

                                   spellToMe = false; spellToOther = false;
                              }
                         }
                    }
               }
          }
     }

     /// <summary>
     /// Destroys every tagged spell, shuttle and robot owned by the leaving user, matched by id or
     /// name, with no particles and no seat release; each tagged object must carry MA_SpellOwner.
     /// </summary>
     void DeleteRemoteAvatarSpellWhenLeaving(int spOwnerId, string spOwnerName)
     {
          GameObject[] avSpells = GameObject.FindGameObjectsWithTag("AvSpell");
          GameObject[] shuttles = GameObject.FindGameObjectsWithTag("myShuttle");
          GameObject[] robots = GameObject.FindGameObjectsWithTag("myRobot");
          GameObject[] gos = new GameObject[avSpells.Length + shuttles.Length + robots.Length];

          avSpells.CopyTo(gos, 0);
          shuttles.CopyTo(gos, avSpells.Length);
         robots.CopyTo(gos, avSpells.Length + shuttles.Length);

          if (gos != null)
          {
               foreach (GameObject go in gos)
               {
                    MA_SpellOwner owner = go.GetComponent<MA_SpellOwner>();
                    string gameObjectOwnerName = owner.ownerName;
                    int GameObjectOwnerId = owner.ownerCode;

                    if (GameObjectOwnerId == spOwnerId || gameObjectOwnerName == spOwnerName)
                    {                        
                         Destroy(go);
                    }
               }
          }
     }

     /// <summary>
     /// When the leaving user was this client's beam target, asks the server to delete the beam by
     /// prefab name, then clears the leaving user's own objects locally.
     /// </summary>
     void OnUserLeaveRoom(BaseEvent evt)
     {
          User user = (User)evt.Params["user"];
          string uid = user.Id.ToString();
          string remoteId = "remote_" + uid;

          if (remoteId.Equals(remoteName)) // détruit la spell qui visait le personnage en question
          {
               DeleteNetworkPersonalSpell(spell02.name);
          }
          DeleteRemoteAvatarSpellWhenLeaving(user.Id, user.Name);
     }
     IEnumerator delayBeforeDestroying(float sec, GameObject sp)
     {
          yield return new WaitForSeconds(sec);
          Destroy(sp);
     }


     /// <summary>
     /// The listeners are removed on quit, and when this object is destroyed before it.
     /// </summary>
     void OnApplicationQuit()
    {
        // Always unsubscribe all the events you have subscribed
        UnSubscribeEvents();
    }  

     /// <summary>
     /// Unsubscribing here as well covers the component being destroyed while the application keeps
     /// running, since the connection may outlive it.
     /// </summary>
     void OnDestroy()
    {
        UnSubscribeEvents();
    }
}
