/*
 * Lets the player build, save, delete and load custom skate parks, and rebuilds a saved park for
 * play. OnGUI picks the screen by Stage: 4 draws the saved-map list and 2 draws the editor, with
 * confirm boxes drawn over either one. Update pans the camera while the mouse is dragged, moves
 * the held ramp along with it, and handles clicks that pick up a placed ramp. Each park is stored
 * in PlayerPrefs under keys made of "Park", a slot number and a suffix. Slots run from 0 with no
 * gaps, and a "Sur" value of 0 marks the first empty slot. Pressing Play creates a new GameObject
 * that carries this component with SpawnPlayableOnStart set and copies of the prefab references,
 * and it is kept when the next scene loads.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public partial class CreateCostumMapScript : MonoBehaviour
{
    public Material MenuSkybox;
    public Texture2D ZoomInTexture;
    public Texture2D ZoomOutTexture;
    public Texture2D RedRingTexture;
    /// <summary>
    /// Indexed by the surroundings index. Entry 0 is also put back whenever the player leaves for
    /// the main menu.
    /// </summary>
    public Color[] LightColors = new Color[2];
    /// <summary>
    /// Indexed by the surroundings index, the same index used for LightColors and Terrains.
    /// </summary>
    public Material[] SkyboxMaterials = new Material[2];
    public GameObject[] Terrains = new GameObject[2];
    /// <summary>
    /// Outdoor park prefabs, indexed by CurrentPark. ParksIndoor holds the matching indoor ones,
    /// used when ParkInside is true.
    /// </summary>
    public GameObject[] Parks = new GameObject[2];
    public GameObject[] ParksIndoor = new GameObject[2];
    /// <summary>
    /// Picks ParksIndoor over Parks, and is saved under the "Inside" key.
    /// </summary>
    private bool ParkInside;
    /// <summary>
    /// Ramp prefabs. A saved ramp's kind is its index here, found again from the clone's name by
    /// NameToKind.
    /// </summary>
    public GameObject[] Ramps = new GameObject[2];
    public Material Ramp1Mat;
    public Material Ramp2Mat;
    /// <summary>
    /// Holds textures in pairs per ramp material: index 2*i goes to Ramp1Mat and 2*i+1 to Ramp2Mat,
    /// so material 2 uses textures 4 and 5.
    /// </summary>
    public Texture2D[] RampTextures = new Texture2D[6];
    /// <summary>
    /// Saved exactly as it is, unlike CurrentPark and CurrentSur, which are stored plus one.
    /// </summary>
    private int CurrentRampMat;
    /// <summary>
    /// Stored plus one, so a saved value of 0 can only mean an empty slot.
    /// </summary>
    private int CurrentSur;
    /// <summary>
    /// Stored plus one like CurrentSur. It also indexes ParkLimitsX and ParkLimitsZ, which set the
    /// pan range.
    /// </summary>
    private int CurrentPark;
    private GameObject InstPark;
    private GameObject InstTerrain;
    /// <summary>
    /// The ramp or start marker being held right now. While it is set, it follows the camera as it
    /// pans and the accept, rotate and delete buttons are shown.
    /// </summary>
    private GameObject InstRamp;
    public Transform ShowSurroundTrans;
    public Transform ShowParkTrans;
    private Vector3 StartPos;
    private Vector3 StartEul;
    /// <summary>
    /// 0 means the park view and any other value means the surroundings view. CheckIfMovePos moves
    /// the camera only when this value changes.
    /// </summary>
    private int CamPosition;
    /// <summary>
    /// 4 shows the map list and 2 shows the park editor.
    /// </summary>
    private int Stage = 4;
    private int ShownRamp;
    /// <summary>
    /// Set from outside through RampSet. When false, the held ramp cannot be accepted, and
    /// DontEditRamps deletes it instead of keeping it.
    /// </summary>
    private bool AcceptedPlace = true;
    public LayerMask Raycastmask;
    /// <summary>
    /// Number of slots with no gaps, as counted by MapCount. Create New is disabled once it reaches
    /// 10.
    /// </summary>
    private int SavedCustoms;
    /// <summary>
    /// The slot SavePark writes to. A new park gets SavedCustoms, the first free slot.
    /// </summary>
    private int IDPark;
    /// <summary>
    /// Time.time until which the "Saved as park" box stays on screen, two seconds after a
    /// successful save.
    /// </summary>
    private float ShowSaved;
    public bool SpawnPlayableOnStart;
    public int LoadForPlay;
    /// <summary>
    /// When false, Update and OnGUI do nothing. This is the state of the play copy and of this
    /// object after Play is pressed.
    /// </summary>
    private bool rightplace = true;
    /// <summary>
    /// Zero-based slot picked in the map list. It is used by Play, Edit Map and Delete Map.
    /// </summary>
    private int PickedLoad;
    /// <summary>
    /// Half-width of the pan range in x around ShowParkTrans for each park size. ParkLimitsZ does
    /// the same in z, centred 40 units past ShowParkTrans.
    /// </summary>
    public int[] ParkLimitsX = new int[2];
    public int[] ParkLimitsZ = new int[2];
    /// <summary>
    /// Any value above 1 is reset to 0 on the next drag. A value of 2 first snaps the camera back
    /// to the park view.
    /// </summary>
    private int Change;
    /// <summary>
    /// Shows the exit confirm box. While it is set, panning is frozen and Escape toggles it.
    /// </summary>
    private bool TriedToBackOut;
    /// <summary>
    /// Pick-up mode: while it is on and nothing is held, clicking a placed ramp or the start marker
    /// picks it up.
    /// </summary>
    private bool ChangeRamp;
    /// <summary>
    /// Mouse position of the last drag frame. Vector2.zero means no drag is in progress, so the
    /// next frame starts with a zero delta.
    /// </summary>
    private Vector2 LastMousePos;
    private bool ShowYesNoBox;
    /// <summary>
    /// The text decides what "Yes" does: GUIYesNoBox checks whether it contains "delete" or
    /// "create".
    /// </summary>
    private string YesNoSubject = string.Empty;
    /// <summary>
    /// Side panel state: 0 closed, 1 category list, 10 and up the ramps of category NewStage-10, 4
    /// surroundings, 5 park size, 6 ramp material.
    /// </summary>
    private int NewStage;
    private Vector2 scrollPosition = Vector2.zero;
    public RampCats[] RampCategories = new RampCats[7];
    public Texture2D[] Menu1Icons = new Texture2D[6];
    public Texture2D[] RampCatPics = new Texture2D[7];
    public Texture2D[] SurroundingsPics = new Texture2D[2];
    public Texture2D[] ParkSizePics = new Texture2D[2];
    public Texture2D[] RampMaterialPics = new Texture2D[2];
    public Texture2D ButtonFrame;
    public Texture2D ButtonFrame2;
    public Texture2D ButtonFrame3;
    public Texture2D ButtonFrame4;
    public Texture2D SaveIcon;
    public Texture2D ExitIcon;
    public Texture2D BackIcon;
    public Texture2D AcceptIcon;
    public Texture2D RotateIcon;
    public Texture2D DeleteIcon;
    public GameObject StartPosObj;
    private bool MovingStartPos;
    /// <summary>
    /// Camera position minus held ramp position. It is kept fixed while panning so the ramp stays
    /// at the same spot in view.
    /// </summary>
    private Vector3 RampPosDif;
    public GameObject BackGround;
    /// <summary>
    /// First row shown in the five-row map list.
    /// </summary>
    private int MapLine;
    /// <summary>
    /// Root object under the mouse when the button went down. A pick-up needs the button to be
    /// released over that same root.
    /// </summary>
    private GameObject DownOnRamp;
    /// <summary>
    /// Camera position when the button went down. The release picks up an object only if the camera
    /// moved less than 3 units, so a pan is not taken as a click.
    /// </summary>
    private Vector3 PosWhenClick;
    
    public virtual void Start() 
    {
        Debug.Log("CCMS Start");
        // The menu camera pose, put back whenever the player returns to the menu.
        StartPos = transform.position;
        StartEul = transform.eulerAngles;
        SavedCustoms = MapCount();
        // The play copy never runs the menu UI or the editor input.
        if (SpawnPlayableOnStart) rightplace = false;
    }
    
    public virtual IEnumerator Playable() 
    {
        // Stops UI and input first, then rebuilds the saved park. The object is destroyed one
        // frame later, while the park, terrain and ramps it spawned remain as separate objects.
        rightplace = false;
        LoadParkForPlay(LoadForPlay);
        yield return null;
        UnityEngine.Object.Destroy(gameObject);
    }
    
    public virtual void Update() 
    {
        if (!rightplace) return;
        // In the map list, Escape first closes an open yes/no box. Otherwise it gives control back
        // to MenuScript and disables this component.
        if (Stage == 4 && Input.GetKeyDown(KeyCode.Escape)) 
        {
            if (ShowYesNoBox) 
            {
                ShowYesNoBox = false;
                return;
            }
            transform.position = StartPos;
            transform.eulerAngles = StartEul;
            GetComponent<MenuScript>().enabled = true;
            GetComponent<CreateCostumMapScript>().enabled = false;
            ChangeLightColor(0);
        }
        if (Stage == 2) 
        {
            if (Input.GetKeyDown(KeyCode.Escape)) TriedToBackOut = !TriedToBackOut;
            if (TriedToBackOut) return;
            float moveX = 0;
            float moveZ = 0;
            if (Input.GetMouseButton(0)) 
            {
                // A drag only pans between the side panels. At 1920x1080, panLeft is
                // 183.6+38.4=222, or 459.6 when a second panel column is open, and panRight is
                // 1920-222=1698.
                float panLeft = Screen.height * 0.17f + Screen.width * 0.02f;
                if (NewStage > 0) panLeft = Screen.height * 0.39f + Screen.width * 0.02f;
                float panRight = Screen.width - (Screen.height * 0.17f + Screen.width * 0.02f);
                if (Input.mousePosition.x > panLeft && Input.mousePosition.x < panRight) 
                {
                    // While the mouse is in the strip from 10% to 20% of screen height above the
                    // bottom edge, in the middle 40% of the width, the drag restarts every frame.
                    // The delta is then zero, so that strip does not pan.
                    if (new Rect(Screen.width * 0.3f, Screen.height * 0.1f, Screen.width * 0.4f, Screen.height * 0.1f).Contains(Input.mousePosition)) LastMousePos = Vector2.zero;
                    if (LastMousePos == new Vector2(0, 0)) LastMousePos = Input.mousePosition;
                    if (Change == 2) 
                    {
                        transform.position = ShowParkTrans.position;
                        transform.rotation = ShowParkTrans.rotation;
                    }
                    if (Change > 1) Change = 0;
                    // The delta is divided by 10 and negated, so dragging 50 pixels right moves
                    // the camera 5 units toward -x and the scene follows the pointer.
                    Vector3 mouseDelta = Input.mousePosition - (Vector3)LastMousePos;
                    LastMousePos = Input.mousePosition;
                    moveX = mouseDelta.x / 10f;
                    moveZ = mouseDelta.y / 10f;
                    moveX *= -1;
                    moveZ *= -1;
                }
                else LastMousePos = new Vector2(0, 0);
            }
            if (Input.GetMouseButtonUp(0)) LastMousePos = Vector2.zero;
            Vector3 rampPos = transform.position;
            if (moveX != 0) 
            {
                float camX = transform.position.x;
                // The bound is checked before the move, so one step can carry the camera slightly
                // past ShowParkTrans.x plus ParkLimitsX.
                if (moveX > 0 && camX < ShowParkTrans.position.x + ParkLimitsX[CurrentPark]) 
                {
                    Vector3 position = transform.position;
                    position.x += moveX;
                    transform.position = position;
                    if (InstRamp != null) 
                    {
                        // The held ramp keeps RampPosDif from the camera and snaps x and z to
                        // whole units; y is left as it is. For example, a camera x of 310.4 with a
                        // difference of 10 gives 300.4, which snaps to 300.
                        rampPos = transform.position - RampPosDif;
                        rampPos = new Vector3(Mathf.Round(rampPos.x), rampPos.y, Mathf.Round(rampPos.z));
                        InstRamp.transform.position = rampPos;
                    }
                }
                if (moveX < 0 && camX > ShowParkTrans.position.x - ParkLimitsX[CurrentPark]) 
                {
                    Vector3 position = transform.position;
                    position.x += moveX;
                    transform.position = position;
                    if (InstRamp != null) 
                    {
                        rampPos = transform.position - RampPosDif;
                        rampPos = new Vector3(Mathf.Round(rampPos.x), rampPos.y, Mathf.Round(rampPos.z));
                        InstRamp.transform.position = rampPos;
                    }
                }
            }
            if (moveZ != 0) 
            {
                float camZ = transform.position.z;
                // The z range is centred 40 units beyond ShowParkTrans.z.
                if (moveZ > 0 && camZ < ShowParkTrans.position.z + 40 + ParkLimitsZ[CurrentPark]) 
                {
                    Vector3 position = transform.position;
                    position.z += moveZ;
                    transform.position = position;
                    if (InstRamp != null) 
                    {
                        rampPos = transform.position - RampPosDif;
                        rampPos = new Vector3(Mathf.Round(rampPos.x), rampPos.y, Mathf.Round(rampPos.z));
                        InstRamp.transform.position = rampPos;
                    }
                }
                if (moveZ < 0 && camZ > ShowParkTrans.position.z + 40 - ParkLimitsZ[CurrentPark]) 
                {
                    Vector3 position = transform.position;
                    position.z += moveZ;
                    transform.position = position;
                    if (InstRamp != null) 
                    {
                        rampPos = transform.position - RampPosDif;
                        rampPos = new Vector3(Mathf.Round(rampPos.x), rampPos.y, Mathf.Round(rampPos.z));
                        InstRamp.transform.position = rampPos;
                    }
                }
            }
        }
        // Pick-up handling. Clicks in the outer 20% on either side are ignored because the button
        // panels sit there.
        if (ChangeRamp && InstRamp == null) 
        {
            if (Input.GetMouseButtonDown(0)) 
            {
                DownOnRamp = null;
                if (Input.mousePosition.x < Screen.width * 0.2f || Input.mousePosition.x > Screen.width * 0.8f) return;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit raycastHit = default(RaycastHit);
                // On press, the root of whatever was hit is remembered, unless its name marks it
                // as the park or the terrain.
                if (Physics.Raycast(ray, out raycastHit, 200, Raycastmask)) 
                {
                    MovingStartPos = false;
                    if (!(raycastHit.transform.name.Contains("Park") || raycastHit.transform.name.Contains("Terrain"))) 
                    {
                        DownOnRamp = raycastHit.transform.root.gameObject;
                        PosWhenClick = transform.position;
                    }
                }
            }
            if (Input.GetMouseButtonUp(0)) 
            {
                if (Input.mousePosition.x < Screen.width * 0.2f || Input.mousePosition.x > Screen.width * 0.8f) return;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out RaycastHit raycastHit, 200, Raycastmask)) 
                {
                    MovingStartPos = false;
                    if (raycastHit.transform.name.Contains("Park") || raycastHit.transform.name.Contains("Terrain")) return;
                    // The start marker is picked up the same way as a ramp, but MovingStartPos is
                    // also set.
                    if (raycastHit.transform.name.StartsWith("StartPos")) 
                    {
                        float dist = Vector3.Distance(transform.position, PosWhenClick);
                        if (DownOnRamp == raycastHit.transform.root.gameObject && dist < 3f) 
                        {
                            // Casts forward from the camera and shifts the camera by the picked
                            // root's position minus the hit point, so the view recentres on the
                            // object. ReselectRamp then measures RampPosDif from this new camera
                            // position.
                            if (Physics.Raycast(transform.position, transform.forward, out RaycastHit raycastHit2, 200, Raycastmask)) 
                            {
                                Vector3 point = raycastHit2.point;
                                Vector3 offset = raycastHit.transform.root.position - point;
                                transform.position += offset;
                            }
                            MovingStartPos = true;
                            ReselectRamp(raycastHit.transform.root.gameObject);
                        }
                    }
                    else 
                    {
                        float dist = Vector3.Distance(transform.position, PosWhenClick);
                        Debug.Log("dist = " + dist);
                        if (DownOnRamp == raycastHit.transform.root.gameObject && dist < 3f) 
                        {
                            if (Physics.Raycast(transform.position, transform.forward, out RaycastHit raycastHit2, 200, Raycastmask)) 
                            {
                                Vector3 point = raycastHit2.point;
                                Vector3 offset = raycastHit.transform.root.position - point;
                                transform.position += offset;
                            }
                            ReselectRamp(raycastHit.transform.root.gameObject);
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Tells the editor whether the held ramp's current spot is allowed. The value drives the red
    /// ring and the Accept button.
    /// </summary>
    public virtual void RampSet(bool val) 
    {
        AcceptedPlace = val;
    }
    
    /// <summary>
    /// Writes every object tagged "Ramps" into slot IDPark: its kind index from NameToKind, its
    /// position and its rotation. Also writes the settings and the pose of the start marker, which
    /// is found by its clone name.
    /// </summary>
    public virtual void SavePark() 
    {
        string key = "Park" + IDPark;
        GameObject[] gameObjectsWithTag = GameObject.FindGameObjectsWithTag("Ramps");
        // With no tagged ramps a new park writes nothing at all, so its slot stays empty and
        // MapCount does not count it; a saved park is written with its empty layout.
        if (gameObjectsWithTag.Length == 0 && PlayerPrefs.GetInt(key + "Sur") == 0) return;
        int[] kinds = new int[gameObjectsWithTag.Length];
        Vector3[] positions = new Vector3[gameObjectsWithTag.Length];
        Vector3[] eulerAngles = new Vector3[gameObjectsWithTag.Length];
        for (int i = 0; i < gameObjectsWithTag.Length; i++) 
        {
            kinds[i] = NameToKind(gameObjectsWithTag[i].name);
            positions[i] = gameObjectsWithTag[i].transform.position;
            eulerAngles[i] = gameObjectsWithTag[i].transform.eulerAngles;
        }
        // The plus-one shift keeps 0 free to mean an empty slot for MapCount and DeletePark.
        PlayerPrefs.SetInt(key + "Park", CurrentPark + 1);
        PlayerPrefs.SetInt(key + "Sur", CurrentSur + 1);
        PlayerPrefs.SetInt(key + "RampMat", CurrentRampMat);
        PlayerPrefsX.SetBool(key + "Inside", ParkInside);
        Debug.Log("Saved: " + key + "Sur as " + CurrentSur);
        PlayerPrefsX.SetIntArray(key + "Kinds", kinds);
        PlayerPrefsX.SetVector3Array(key + "Positions", positions);
        PlayerPrefsX.SetVector3Array(key + "EulerAngles", eulerAngles);
        Transform marker = GameObject.Find("StartPosPfb(Clone)").transform;
        PlayerPrefsX.SetVector3(key + "SpawnPos", marker.position);
        PlayerPrefsX.SetVector3(key + "SpawnEul", marker.eulerAngles);
    }
    
    /// <summary>
    /// Closes the gap left by slot val. Each slot i takes slot i+1's data until slot i+1 has Sur 0;
    /// that last slot i is then blanked and the loop stops. For example, with slots 0 to 2 and val
    /// 1, slot 2 is copied into 1 and slot 2 is blanked.
    /// </summary>
    public virtual void DeletePark(int val) 
    {
        for (int i = val; i < SavedCustoms; i++) 
        {
            string surKey = "Park" + (i + 1) + "Sur";
            int savedSur = PlayerPrefs.GetInt(surKey);
            if (savedSur != 0) 
            {
                string fromKey = "Park" + (i + 1);
                int park = PlayerPrefs.GetInt(fromKey + "Park");
                int sur = PlayerPrefs.GetInt(fromKey + "Sur");
                int rampMat = PlayerPrefs.GetInt(fromKey + "RampMat");
                bool inside = PlayerPrefsX.GetBool(fromKey + "Inside");
                int[] kinds = PlayerPrefsX.GetIntArray(fromKey + "Kinds");
                Vector3[] positions = PlayerPrefsX.GetVector3Array(fromKey + "Positions");
                Vector3[] eulerAngles = PlayerPrefsX.GetVector3Array(fromKey + "EulerAngles");
                Vector3 spawnPos = PlayerPrefsX.GetVector3(fromKey + "SpawnPos");
                Vector3 spawnEul = PlayerPrefsX.GetVector3(fromKey + "SpawnEul");
                string toKey = "Park" + i;
                PlayerPrefs.SetInt(toKey + "Park", park);
                PlayerPrefs.SetInt(toKey + "Sur", sur);
                PlayerPrefs.SetInt(toKey + "RampMat", rampMat);
                PlayerPrefsX.SetBool(toKey + "Inside", inside);
                PlayerPrefsX.SetIntArray(toKey + "Kinds", kinds);
                PlayerPrefsX.SetVector3Array(toKey + "Positions", positions);
                PlayerPrefsX.SetVector3Array(toKey + "EulerAngles", eulerAngles);
                PlayerPrefsX.SetVector3(toKey + "SpawnPos", spawnPos);
                PlayerPrefsX.SetVector3(toKey + "SpawnEul", spawnEul);
            }
            else 
            {
                // Only Park, Sur and the arrays are overwritten here. A Sur of 0 is what marks the
                // slot as empty.
                string toKey = "Park" + i;
                PlayerPrefs.SetInt(toKey + "Park", 0);
                PlayerPrefs.SetInt(toKey + "Sur", 0);
                int[] blankKinds = new int[1];
                PlayerPrefsX.SetIntArray(toKey + "Kinds", blankKinds);
                Vector3[] blankVectors = new Vector3[1];
                PlayerPrefsX.SetVector3Array(toKey + "Positions", blankVectors);
                PlayerPrefsX.SetVector3Array(toKey + "EulerAngles", blankVectors);
                break;
            }
        }
        SavedCustoms = MapCount();
        // Moves the selection up one row and keeps it at 0 or above.
        PickedLoad--;
        if (PickedLoad < 0) PickedLoad = 0;
    }
    
    public virtual void LoadParkForPlay(int val) 
    {
        IDPark = val;
        string key = "Park" + val;
        // Undoes the plus-one shift of the saved Park and Sur values.
        int sur = PlayerPrefs.GetInt(key + "Sur") - 1;
        int park = PlayerPrefs.GetInt(key + "Park") - 1;
        int[] kinds = PlayerPrefsX.GetIntArray(key + "Kinds");
        Vector3[] positions = PlayerPrefsX.GetVector3Array(key + "Positions");
        Vector3[] eulerAngles = PlayerPrefsX.GetVector3Array(key + "EulerAngles");
        ParkInside = PlayerPrefsX.GetBool(key + "Inside");
        DeleteAndSpawnPark(park, ParkInside);
        CurrentPark = park;
        // Moves the park and its direct children to layer 13, replacing the layer 14 that
        // DeleteAndSpawnPark set on the park root.
        InstPark.layer = 13;
        foreach (Transform child in InstPark.transform) 
        {
            child.gameObject.layer = 13;
        }
        DeleteAndSpawnTerrain(sur);
        ChangeSkybox(sur);
        ChangeLightColor(sur);
        CurrentSur = sur;
        CurrentRampMat = PlayerPrefs.GetInt(key + "RampMat");
        ChangeRampMat(CurrentRampMat);
        // The scene object named "SpawnPos" takes the saved start pose.
        Transform spawn = GameObject.Find("SpawnPos").transform;
        Vector3 spawnPos = PlayerPrefsX.GetVector3(key + "SpawnPos");
        Vector3 spawnEul = PlayerPrefsX.GetVector3(key + "SpawnEul");
        // A zero position is taken to mean no saved spawn, and the default pose that SpawnFirst
        // uses is applied.
        if (spawnPos == Vector3.zero) 
        {
            spawnPos = new Vector3(300, 1, 300);
            spawnEul = new Vector3(0, 180, 0);
        }
        spawn.position = spawnPos;
        spawn.eulerAngles = spawnEul;
        // Each saved kind indexes Ramps, so kinds, positions and eulerAngles are read as arrays of
        // the same length.
        for (int i = 0; i < kinds.Length; i++) 
        {
            GameObject ramp = UnityEngine.Object.Instantiate(Ramps[kinds[i]], positions[i], Quaternion.identity);
            ramp.transform.eulerAngles = eulerAngles[i];
        }
    }
    
    /// <summary>
    /// Counts slots 0 to 9 up to the first one whose Sur is 0, so data in later slots is not
    /// counted. The limit of 10 matches the Create New cap.
    /// </summary>
    public virtual int MapCount() 
    {
        int count = 0;
        for (int i = 0; i < 10; i++) 
        {
            string key = "Park" + i + "Sur";
            int sur = PlayerPrefs.GetInt(key);
            if (sur != 0) count++;
            else 
            {
                break;
            }
        }
        Debug.Log("howmany = " + count);
        return count;
    }
    
    /// <summary>
    /// Instantiated copies carry a "(Clone)" suffix, which is matched against each prefab name. A
    /// name that matches nothing returns 0, the same as the first prefab.
    /// </summary>
    public virtual int NameToKind(string name) 
    {
        for (int i = 0; i < Ramps.Length; i++) 
        {
            if (name.Equals(Ramps[i].name + "(Clone)")) 
            {
                return i;
            }
        }
        return 0;
    }
    
    public virtual void CheckIfMovePos(int val) 
    {
        if (CamPosition == val) return;
        CamPosition = val;
        if (CamPosition == 0) 
        {
            transform.position = ShowParkTrans.position;
            transform.rotation = ShowParkTrans.rotation;
        }
        else 
        {
            transform.position = ShowSurroundTrans.position;
            transform.rotation = ShowSurroundTrans.rotation;
        }
    }
    
    /// <summary>
    /// Default scene for a new park: surroundings 0, park size 0 with the current ParkInside,
    /// material 0, and the start marker at (300,1,300) facing 180 degrees.
    /// </summary>
    public virtual void SpawnFirst() 
    {
        ChangeSkybox(0);
        DeleteAndSpawnTerrain(0);
        DeleteAndSpawnPark(0, ParkInside);
        ChangeRampMat(0);
        Vector3 position = new Vector3(300, 1, 300);
        Vector3 eulerAngles = new Vector3(0, 180, 0);
        GameObject marker = UnityEngine.Object.Instantiate(StartPosObj, position, Quaternion.identity);
        marker.transform.eulerAngles = eulerAngles;
    }
    
    /// <summary>
    /// Clears the editor scene and resets the park, surroundings and material indices. The start
    /// marker is not tagged "Ramps", so OnGUI destroys it separately before calling this.
    /// </summary>
    public virtual void DestroyAll() 
    {
        if (InstTerrain != null) UnityEngine.Object.Destroy(InstTerrain);
        if (InstPark != null) UnityEngine.Object.Destroy(InstPark);
        GameObject[] gameObjectsWithTag = GameObject.FindGameObjectsWithTag("Ramps");
        for (int i = 0; i < gameObjectsWithTag.Length; i++) 
        {
            UnityEngine.Object.Destroy(gameObjectsWithTag[i]);
        }
        InstTerrain = null;
        InstPark = null;
        InstRamp = null;
        CurrentPark = 0;
        CurrentSur = 0;
        CurrentRampMat = 0;
        RenderSettings.skybox = null;
        SavedCustoms = MapCount();
    }
    
    public virtual void DeleteAndSpawnPark(int val, bool inside) 
    {
        if (InstPark != null) UnityEngine.Object.Destroy(InstPark);
        // The park sits at height 0.05, just above the terrain at -0.01 that DeleteAndSpawnTerrain
        // places. Both are rotated 270 degrees about x.
        Vector3 position = new Vector3(300, 0.05f, 300);
        Vector3 eulerAngles = new Vector3(270, 0, 0);
        if (!inside) InstPark = UnityEngine.Object.Instantiate(Parks[val], position, Quaternion.identity);
        else InstPark = UnityEngine.Object.Instantiate(ParksIndoor[val], position, Quaternion.identity);
        InstPark.transform.eulerAngles = eulerAngles;
        InstPark.layer = 14;
    }
    
    public virtual void DeleteAndSpawnTerrain(int val) 
    {
        if (InstTerrain != null) UnityEngine.Object.Destroy(InstTerrain);
        Vector3 position = new Vector3(300, -0.01f, 300);
        InstTerrain = UnityEngine.Object.Instantiate(Terrains[val], position, Quaternion.identity);
        InstTerrain.transform.eulerAngles = new Vector3(270, 0, 0);
    }
    
    public virtual void ChangeSkybox(int val) 
    {
        RenderSettings.skybox = SkyboxMaterials[val];
    }
    
    public virtual void ChangeLightColor(int val) 
    {
        // The light is found by its object name on every call.
        GameObject.Find("Directional light").GetComponent<Light>().color = LightColors[val];
    }
    
    public virtual void DeleteRamp() 
    {
        if (InstRamp != null) 
        {
            // The start marker (tag "Respawn") is never deleted: it is let go where it is held.
            if (InstRamp.tag.Equals("Respawn")) UnityEngine.Object.Destroy(InstRamp.GetComponent<TriggerColRamp>());
            else UnityEngine.Object.Destroy(InstRamp);
            InstRamp = null;
        }
    }
    
    /// <summary>
    /// Makes the object the held one and adds TriggerColRamp to it. The offset from the camera is
    /// recorded so later pans move it without a jump.
    /// </summary>
    public virtual void ReselectRamp(GameObject ramp) 
    {
        InstRamp = ramp;
        InstRamp.AddComponent(typeof(TriggerColRamp));
        RampPosDif = transform.position - InstRamp.transform.position;
    }
    
    public virtual void RotRamp() 
    {
        if (InstRamp == null) return;
        Vector3 eulerAngles = InstRamp.transform.eulerAngles;
        // Each press turns the held object 45 degrees about y, so eight presses bring it back to
        // where it started.
        Vector3 eulerAngles2 = new Vector3(eulerAngles.x, eulerAngles.y + 45f, eulerAngles.z);
        InstRamp.transform.eulerAngles = eulerAngles2;
    }
    
    public virtual void AcceptRampSpot() 
    {
        // Removing TriggerColRamp leaves the ramp where it is. The shown callers only reach this
        // with a ramp held, and pick-up mode ends here.
        UnityEngine.Object.Destroy(InstRamp.GetComponent<TriggerColRamp>());
        InstRamp = null;
        ShownRamp = 0;
        Change = 0;
        ChangeRamp = false;
    }
    
    public virtual void ChangeRampMat(int i) 
    {
        // Changes the two shared materials themselves, so every ramp renderer that uses them
        // switches texture at once.
        Ramp1Mat.mainTexture = RampTextures[2 * i];
        Ramp2Mat.mainTexture = RampTextures[2 * i + 1];
    }
    
    /// <summary>
    /// Matches by prefab reference, not by name. A prefab not found in Ramps gives 0.
    /// </summary>
    public virtual int GetRampID(GameObject ramp) 
    {
        for (int i = 0; i < Ramps.Length; i++) 
        {
            if (Ramps[i] == ramp) 
            {
                return i;
            }
        }
        return 0;
    }
    
    public virtual void DontEditRamps() 
    {
        if (InstRamp != null) 
        {
            // A held ramp is kept if its spot was accepted and deleted otherwise.
            if (AcceptedPlace) AcceptRampSpot();
            else DeleteRamp();
        }
        ChangeRamp = false;
    }
    
    public virtual void ChangeSkin(GUISkin skin, float size) 
    {
        GUI.skin = skin;
        // Font size scales with screen width: a size of 0.025 at 1920 pixels wide gives 48.
        GUI.skin.button.fontSize = UnityBuiltins.parseInt(Screen.width * size);
        GUI.skin.label.fontSize = UnityBuiltins.parseInt(Screen.width * size);
        GUI.skin.box.fontSize = UnityBuiltins.parseInt(Screen.width * size);
    }
    
    public virtual void ShowMapList() 
    {
        ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
        GUI.Box(new Rect(Screen.width * 0.71f, Screen.height * 0.25f, Screen.width * 0.22f, Screen.height * 0.6f), string.Empty);
        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
        // The up and down arrows keep MapLine between 0 and SavedCustoms-5. With 7 maps, MapLine
        // can be 0, 1 or 2.
        if (GUI.Button(new Rect(Screen.width * 0.82f - Screen.height * 0.04f, Screen.height * 0.25f, Screen.height * 0.08f, Screen.height * 0.08f), GUIScript.Singleton.WhiteUp, GUIStyle.none) && MapLine > 0) MapLine--;
        if (GUI.Button(new Rect(Screen.width * 0.82f - Screen.height * 0.04f, Screen.height * 0.77f, Screen.height * 0.08f, Screen.height * 0.08f), GUIScript.Singleton.WhiteDown, GUIStyle.none) && MapLine < SavedCustoms - 5) MapLine++;
        ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
        float yPos = Screen.height * 0.33f;
        for (int i = MapLine; i < MapLine + 5; i++) 
        {
            if (i >= SavedCustoms) break;
            GUI.skin.button.alignment = TextAnchor.UpperCenter;
            // The picked row is drawn with MyGUISkin4. The skin is switched back after the button
            // so the following rows look normal.
            if (PickedLoad == i) 
            {
                ChangeSkin(GUIScript.Singleton.MyGUISkin4, 0.025f);
                GUI.skin.button.alignment = TextAnchor.UpperCenter;
            }
            if (GUI.Button(new Rect(Screen.width * 0.73f, yPos, Screen.width * 0.18f, Screen.height * 0.08f), "Map " + (i + 1))) PickedLoad = i;
            GUI.skin.button.alignment = TextAnchor.UpperLeft;
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            yPos += Screen.height * 0.08f;
        }
        GUI.skin.button.alignment = TextAnchor.UpperLeft;
        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
    }
    
    public virtual void GUIFirstMenu() 
    {
        GetComponent<MenuScript>().GUIConstantFrame("Custom Map");
        // GUI stays disabled while the yes/no box is open, so only that box can be used.
        if (ShowYesNoBox) GUI.enabled = false;
        if (GUI.Button(new Rect(Screen.width * 0.87f, Screen.height * 0.1f, Screen.height * 0.1f, Screen.height * 0.1f), GUIScript.Singleton.YellowClose, GUIStyle.none)) 
        {
            transform.position = StartPos;
            transform.eulerAngles = StartEul;
            ChangeLightColor(0);
            GetComponent<MenuScript>().enabled = true;
            GetComponent<CreateCostumMapScript>().enabled = false;
        }
        ShowMapList();
        if (SavedCustoms == 0) GUI.enabled = false;
        ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
        if (GUI.Button(new Rect(Screen.width * 0.755f, Screen.height * 0.87f, Screen.width * 0.115f, Screen.height * 0.08f), "Play")) 
        {
            rightplace = false;
            // The play copy gets only the references LoadParkForPlay needs, plus the slot to load.
            // DontDestroyOnLoad keeps it alive through LoadMap(4).
            GameObject customMap = new GameObject();
            customMap.name = "CustomMap";
            customMap.AddComponent(typeof(CreateCostumMapScript));
            customMap.GetComponent<CreateCostumMapScript>().SpawnPlayableOnStart = true;
            customMap.GetComponent<CreateCostumMapScript>().LoadForPlay = PickedLoad;
            customMap.GetComponent<CreateCostumMapScript>().LightColors = LightColors;
            customMap.GetComponent<CreateCostumMapScript>().SkyboxMaterials = SkyboxMaterials;
            customMap.GetComponent<CreateCostumMapScript>().Terrains = Terrains;
            customMap.GetComponent<CreateCostumMapScript>().Parks = Parks;
            customMap.GetComponent<CreateCostumMapScript>().ParksIndoor = ParksIndoor;
            customMap.GetComponent<CreateCostumMapScript>().Ramps = Ramps;
            customMap.GetComponent<CreateCostumMapScript>().Ramp1Mat = Ramp1Mat;
            customMap.GetComponent<CreateCostumMapScript>().Ramp2Mat = Ramp2Mat;
            customMap.GetComponent<CreateCostumMapScript>().RampTextures = RampTextures;
            UnityEngine.Object.DontDestroyOnLoad(customMap);
            GetComponent<MenuScript>().enabled = true;
            GetComponent<MenuScript>().LoadMap(4);
        }
        if (!ShowYesNoBox) GUI.enabled = true;
        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
        // At 10 maps Create New is disabled, matching the limit MapCount counts to.
        if (SavedCustoms >= 10) GUI.enabled = false;
        if (GUI.Button(new Rect(Screen.width * 0.42f, Screen.height * 0.36f, Screen.width * 0.2f, Screen.height * 0.08f), "Create New")) 
        {
            YesNoSubject = "Are you sure you want to create a new map?";
            ShowYesNoBox = true;
        }
        if (!ShowYesNoBox) GUI.enabled = true;
        if (SavedCustoms == 0) GUI.enabled = false;
        if (GUI.Button(new Rect(Screen.width * 0.42f, Screen.height * 0.49f, Screen.width * 0.2f, Screen.height * 0.08f), "Edit Map")) 
        {
            transform.position = ShowParkTrans.position;
            transform.rotation = ShowParkTrans.rotation;
            BackGround.SetActive(false);
            Debug.Log("picked = " + PickedLoad);
            // Loads the picked slot into the editor before Stage switches to 2.
            LoadParkForEdit(PickedLoad);
            Stage = 2;
            ChangeRamp = false;
        }
        if (GUI.Button(new Rect(Screen.width * 0.42f, Screen.height * 0.62f, Screen.width * 0.2f, Screen.height * 0.08f), "Delete Map")) 
        {
            YesNoSubject = "Are you sure you want to delete Map " + (PickedLoad + 1) + "?";
            ShowYesNoBox = true;
        }
        if (!ShowYesNoBox) GUI.enabled = true;
    }
    
    public virtual void GUIChangePark() 
    {
        ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.03f);
        // The panel background widens by 0.15 of the height when a second column of buttons is
        // open.
        float num = Screen.width * 0.02f + Screen.height * 0.13f;
        if (NewStage > 0) num += Screen.height * 0.15f;
        GUI.Box(new Rect(Screen.width * 0.02f, Screen.height * 0.07f, num, Screen.height * 0.92f), string.Empty);
        if (GUI.Button(new Rect(Screen.width * 0.03f, Screen.height * 0.09f, Screen.height * 0.13f, Screen.height * 0.13f), Menu1Icons[0], GUIStyle.none)) 
        {
            NewStage = 1;
            DontEditRamps();
        }
        // Enters pick-up mode, moving the camera back to the park view first if it was looking at
        // the surroundings.
        if (GUI.Button(new Rect(Screen.width * 0.03f, Screen.height * 0.24f, Screen.height * 0.13f, Screen.height * 0.13f), Menu1Icons[1], GUIStyle.none)) 
        {
            if (transform.position == ShowSurroundTrans.position) 
            {
                transform.position = ShowParkTrans.position;
                transform.rotation = ShowParkTrans.rotation;
            }
            ChangeRamp = true;
            Change = 0;
            NewStage = 0;
        }
        if (GUI.Button(new Rect(Screen.width * 0.03f, Screen.height * 0.39f, Screen.height * 0.13f, Screen.height * 0.13f), Menu1Icons[2], GUIStyle.none)) 
        {
            // Switches between indoor and outdoor, respawns the park, and resolves any held ramp
            // before resetting the camera and the panels.
            ParkInside = !ParkInside;
            DeleteAndSpawnPark(CurrentPark, ParkInside);
            if (InstRamp != null) 
            {
                if (AcceptedPlace) AcceptRampSpot();
                else DeleteRamp();
            }
            ShownRamp = 0;
            Change = 0;
            NewStage = 0;
            transform.position = ShowParkTrans.position;
            transform.rotation = ShowParkTrans.rotation;
            DontEditRamps();
        }
        if (GUI.Button(new Rect(Screen.width * 0.03f, Screen.height * 0.54f, Screen.height * 0.13f, Screen.height * 0.13f), Menu1Icons[3], GUIStyle.none)) 
        {
            NewStage = 4;
            DontEditRamps();
        }
        if (GUI.Button(new Rect(Screen.width * 0.03f, Screen.height * 0.69f, Screen.height * 0.13f, Screen.height * 0.13f), Menu1Icons[4], GUIStyle.none)) 
        {
            NewStage = 5;
            DontEditRamps();
        }
        if (GUI.Button(new Rect(Screen.width * 0.03f, Screen.height * 0.84f, Screen.height * 0.13f, Screen.height * 0.13f), Menu1Icons[5], GUIStyle.none)) 
        {
            NewStage = 6;
            DontEditRamps();
        }
        if (NewStage > 0) 
        {
            if (GUI.Button(new Rect(Screen.width * 0.02f + Screen.height * 0.17f, Screen.height * 0.09f, Screen.height * 0.13f, Screen.height * 0.13f), BackIcon, GUIStyle.none)) 
            {
                // Back goes from a category's ramps to the category list, and from any other panel
                // to closed.
                if (NewStage == 1 || NewStage == 4 || NewStage == 5 || NewStage == 6) NewStage = 0;
                if (NewStage >= 10 && NewStage <= 20) NewStage = 1;
            }
            float num2 = 0;
            float num3 = Screen.height * 0.13f;
            if (NewStage == 1) 
            {
                GUI.skin.verticalScrollbar.fixedWidth = Screen.height * 0.035f;
                GUI.skin.verticalScrollbarThumb.fixedWidth = Screen.height * 0.035f;
                // Each entry takes 0.15 of the screen height in the scroll content, so the content
                // height is 0.15 times the number of entries.
                scrollPosition = GUI.BeginScrollView(new Rect(Screen.height * 0.17f + Screen.width * 0.02f, Screen.height * 0.24f, Screen.height * 0.19f, Screen.height * 0.73f), scrollPosition, new Rect(0, 0, Screen.height * 0.15f, Screen.height * 0.15f * RampCategories.Length));
                for (int i = 0; i < RampCategories.Length; i++) 
                {
                    // Category i opens as NewStage 10+i. The 10 to 20 check below therefore covers
                    // up to 11 categories.
                    if (GUI.Button(new Rect(0, Screen.height * num2, num3, num3), RampCatPics[i], GUIStyle.none)) NewStage = i + 10;
                    num2 += 0.15f;
                }
                GUI.EndScrollView();
            }
            if (NewStage >= 10 && NewStage <= 20) 
            {
                int num4 = NewStage - 10;
                num2 = 0;
                scrollPosition = GUI.BeginScrollView(new Rect(Screen.height * 0.17f + Screen.width * 0.02f, Screen.height * 0.24f, Screen.height * 0.19f, Screen.height * 0.73f), scrollPosition, new Rect(0, 0, Screen.height * 0.15f, Screen.height * 0.15f * RampCategories[num4].RampsInCat.Length));
                for (int i = 0; i < RampCategories[num4].RampsInCat.Length; i++) 
                {
                    if (GUI.Button(new Rect(0, Screen.height * num2, num3, num3), RampCategories[num4].PicsInCat[i], GUIStyle.none)) 
                    {
                        if (transform.position == ShowSurroundTrans.position) 
                        {
                            transform.position = ShowParkTrans.position;
                            transform.rotation = ShowParkTrans.rotation;
                        }
                        Change = 1;
                        // ShownRamp becomes the chosen prefab's index in Ramps, found by
                        // reference, and is passed to DeleteAndSpawnRamp.
                        ShownRamp = GetRampID(RampCategories[num4].RampsInCat[i]);
                        DeleteAndSpawnRamp(ShownRamp);
                    }
                    num2 += 0.15f;
                }
                GUI.EndScrollView();
            }
            if (NewStage == 4) 
            {
                scrollPosition = GUI.BeginScrollView(new Rect(Screen.height * 0.17f + Screen.width * 0.02f, Screen.height * 0.24f, Screen.height * 0.19f, Screen.height * 0.73f), scrollPosition, new Rect(0, 0, Screen.height * 0.15f, Screen.height * 0.15f * SurroundingsPics.Length));
                for (int i = 0; i < SurroundingsPics.Length; i++) 
                {
                    if (GUI.Button(new Rect(0, Screen.height * num2, num3, num3), SurroundingsPics[i], GUIStyle.none)) 
                    {
                        // Choosing surroundings changes the skybox, the terrain and the light
                        // together, all from the same index.
                        CurrentSur = i;
                        ChangeSkybox(CurrentSur);
                        DeleteAndSpawnTerrain(CurrentSur);
                        ChangeLightColor(CurrentSur);
                    }
                    num2 += 0.15f;
                }
                GUI.EndScrollView();
            }
            if (NewStage == 5) 
            {
                num2 = 0.24f;
                if (GUI.Button(new Rect(Screen.height * 0.17f + Screen.width * 0.02f, Screen.height * num2, num3, num3), ParkSizePics[0], GUIStyle.none)) 
                {
                    CurrentPark = 0;
                    DeleteAndSpawnPark(CurrentPark, ParkInside);
                }
                num2 += 0.15f;
                if (GUI.Button(new Rect(Screen.height * 0.17f + Screen.width * 0.02f, Screen.height * num2, num3, num3), ParkSizePics[1], GUIStyle.none)) 
                {
                    CurrentPark = 1;
                    DeleteAndSpawnPark(CurrentPark, ParkInside);
                }
                num2 += 0.15f;
                if (GUI.Button(new Rect(Screen.height * 0.17f + Screen.width * 0.02f, Screen.height * num2, num3, num3), ParkSizePics[2], GUIStyle.none)) 
                {
                    CurrentPark = 2;
                    DeleteAndSpawnPark(CurrentPark, ParkInside);
                }
                num2 += 0.15f;
            }
            if (NewStage == 6) 
            {
                num2 = 0.24f;
                if (GUI.Button(new Rect(Screen.height * 0.17f + Screen.width * 0.02f, Screen.height * num2, num3, num3), RampMaterialPics[0], GUIStyle.none)) 
                {
                    CurrentRampMat = 0;
                    ChangeRampMat(CurrentRampMat);
                }
                num2 += 0.15f;
                if (GUI.Button(new Rect(Screen.height * 0.17f + Screen.width * 0.02f, Screen.height * num2, num3, num3), RampMaterialPics[1], GUIStyle.none)) 
                {
                    CurrentRampMat = 1;
                    ChangeRampMat(CurrentRampMat);
                }
                num2 += 0.15f;
                if (GUI.Button(new Rect(Screen.height * 0.17f + Screen.width * 0.02f, Screen.height * num2, num3, num3), RampMaterialPics[2], GUIStyle.none)) 
                {
                    CurrentRampMat = 2;
                    ChangeRampMat(CurrentRampMat);
                }
                num2 += 0.15f;
            }
        }
        GUI.Box(new Rect(Screen.width * 0.97f - Screen.height * 0.15f, Screen.height * 0.22f, Screen.height * 0.13f + Screen.width * 0.02f, Screen.height * 0.62f), string.Empty);
        // A RepeatButton fires on every frame it is held. The camera moves along its forward axis
        // at 30 units per second and stops at heights of 6 and 70. RampPosDif is re-measured so
        // the held ramp does not jump on the next pan.
        if (GUI.RepeatButton(new Rect(Screen.width * 0.98f - Screen.height * 0.15f, Screen.height * 0.24f, Screen.height * 0.13f, Screen.height * 0.13f), ZoomInTexture, GUIStyle.none)) if (transform.position.y > 6) 
            {
                transform.position += transform.forward * 30f * Time.deltaTime;
                if (InstRamp != null) RampPosDif = transform.position - InstRamp.transform.position;
            }
        if (GUI.RepeatButton(new Rect(Screen.width * 0.98f - Screen.height * 0.15f, Screen.height * 0.39f, Screen.height * 0.13f, Screen.height * 0.13f), ZoomOutTexture, GUIStyle.none)) if (transform.position.y < 70) 
            {
                transform.position += transform.forward * -30f * Time.deltaTime;
                if (InstRamp != null) RampPosDif = transform.position - InstRamp.transform.position;
            }
        if (GUI.Button(new Rect(Screen.width * 0.98f - Screen.height * 0.15f, Screen.height * 0.54f, Screen.height * 0.13f, Screen.height * 0.13f), SaveIcon, GUIStyle.none)) 
        {
            // The count is reread after saving so a new slot appears in the map list; a new park
            // with no ramps gets no slot and no "Saved" box.
            SavePark();
            SavedCustoms = MapCount();
            if (IDPark < SavedCustoms) ShowSaved = Time.time + 2f;
        }
        if (GUI.Button(new Rect(Screen.width * 0.98f - Screen.height * 0.15f, Screen.height * 0.69f, Screen.height * 0.13f, Screen.height * 0.13f), ExitIcon, GUIStyle.none)) TriedToBackOut = true;
        if (InstRamp != null) 
        {
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.235f, Screen.height * 0.82f, Screen.height * 0.47f, Screen.height * 0.17f), string.Empty);
            // When the spot is not allowed, a red ring is drawn and Accept is disabled. Rotate and
            // Delete stay enabled.
            if (!AcceptedPlace) 
            {
                GUI.DrawTexture(new Rect(Screen.width * 0.4f, Screen.height * 0.3f, Screen.width * 0.2f, Screen.width * 0.2f), RedRingTexture);
                GUI.enabled = false;
            }
            if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.215f, Screen.height * 0.84f, Screen.height * 0.13f, Screen.height * 0.13f), AcceptIcon, GUIStyle.none)) AcceptRampSpot();
            GUI.enabled = true;
            if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.065f, Screen.height * 0.84f, Screen.height * 0.13f, Screen.height * 0.13f), RotateIcon, GUIStyle.none)) RotRamp();
            // Delete is disabled for the start marker.
            if (InstRamp != null && InstRamp.tag.Equals("Respawn")) GUI.enabled = false;
            if (GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.085f, Screen.height * 0.84f, Screen.height * 0.13f, Screen.height * 0.13f), DeleteIcon, GUIStyle.none)) DeleteRamp();
            GUI.enabled = true;
        }
        if (ChangeRamp) 
        {
            // The "Select Ramp" prompt only appears while nothing is held.
            if (InstRamp != null) return;
            GUI.Label(new Rect(Screen.width * 0.4f, Screen.height * 0.75f, Screen.width * 0.2f, Screen.height * 0.1f), "Select Ramp");
            GUI.Box(new Rect(Screen.width * 0.5f - Screen.height * 0.085f, Screen.height * 0.82f, Screen.height * 0.17f, Screen.height * 0.17f), string.Empty);
            if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.height * 0.065f, Screen.height * 0.84f, Screen.height * 0.13f, Screen.height * 0.13f), BackIcon, GUIStyle.none)) DontEditRamps();
        }
    }
    
    public virtual void GUIYesNoBox() 
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), GUIScript.Singleton.GrayOverlay);
        ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
        GUI.Box(new Rect(Screen.width * 0.35f, Screen.height * 0.3f, Screen.width * 0.3f, Screen.height * 0.5f), string.Empty);
        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
        if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.27f, Screen.height * 0.09f, Screen.height * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none)) ShowYesNoBox = false;
        ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
        GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.32f, Screen.width * 0.3f, Screen.height * 0.41f), "Confirm");
        ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
        GUI.Label(new Rect(Screen.width * 0.36f, Screen.height * 0.49f, Screen.width * 0.28f, Screen.height * 0.2f), YesNoSubject);
        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
        if (GUI.Button(new Rect(Screen.width * 0.405f, Screen.height * 0.68f, Screen.width * 0.19f, Screen.height * 0.08f), "Yes")) 
        {
            ShowYesNoBox = false;
            // The subject text set by GUIFirstMenu chooses the action.
            if (YesNoSubject.Contains("delete")) DeletePark(PickedLoad);
            if (YesNoSubject.Contains("create")) 
            {
                SpawnFirst();
                // A new park takes the first free slot, which is the current count of saved maps.
                IDPark = SavedCustoms;
                Stage = 2;
                transform.position = ShowParkTrans.position;
                transform.rotation = ShowParkTrans.rotation;
                ChangeRamp = false;
                BackGround.SetActive(false);
            }
        }
    }
    
    public virtual void OnGUI() 
    {
        if (!rightplace) return;
        // The exit confirm covers every other screen, and nothing else is drawn while it is open.
        if (TriedToBackOut) 
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), GUIScript.Singleton.GrayOverlay);
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            GUI.Box(new Rect(Screen.width * 0.35f, Screen.height * 0.3f, Screen.width * 0.3f, Screen.height * 0.5f), string.Empty);
            ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
            if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.27f, Screen.height * 0.09f, Screen.height * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none)) TriedToBackOut = false;
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
            GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.32f, Screen.width * 0.3f, Screen.height * 0.41f), "Confirm");
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            GUI.Label(new Rect(Screen.width * 0.37f, Screen.height * 0.49f, Screen.width * 0.26f, Screen.height * 0.41f), "Are you sure you want to exit? Changes will not be saved");
            ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
            if (GUI.Button(new Rect(Screen.width * 0.405f, Screen.height * 0.68f, Screen.width * 0.19f, Screen.height * 0.08f), "Yes")) 
            {
                // Drops the held ramp, puts the camera back, and clears the scene, including the
                // start marker, before returning to the map list with the menu skybox.
                DeleteRamp();
                TriedToBackOut = false;
                transform.position = StartPos;
                transform.eulerAngles = StartEul;
                GameObject marker = GameObject.Find("StartPosPfb(Clone)");
                UnityEngine.Object.Destroy(marker);
                DestroyAll();
                RenderSettings.skybox = MenuSkybox;
                BackGround.SetActive(true);
                MapLine = 0;
                Stage = 4;
                NewStage = 0;
                Change = 0;
            }
            return;
        }
        if (Stage == 4) GUIFirstMenu();
        // Re-enables GUI after GUIFirstMenu may have left it disabled.
        GUI.enabled = true;
        if (Stage == 2) GUIChangePark();
        if (ShowYesNoBox) GUIYesNoBox();
        // Shown until ShowSaved runs out. The park number is one-based.
        if (Time.time < ShowSaved) GUI.Box(new Rect(Screen.width * 0.3f, Screen.height * 0.9f, Screen.width * 0.4f, Screen.height * 0.2f), "Saved as park " + (IDPark + 1));
    }
    
    public virtual void Main() 
    {
    }
}
