/*
 * Swaps the meshes and materials of map scenery between winter and non-winter variants, and
 * reshuffles where scenery stands. Start walks this object's child hierarchy by fixed child
 * indices to fill lists of walls, trees, cacti, plants, swamp trees, ruin objects, fences and
 * stalactites, and takes the land tiles from LandController. UpdateSeason chooses by map which
 * lists to refresh, and each refresh asks GetMesh and GetMaterial for the asset that fits the
 * season. RelocateObjects moves scenery onto shuffled tile parents with random offsets and scales.
 * Both rely on Start having run, because the lists stay empty until then.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Derives from MonoSingleton, and every lookup and update below reads the serialized arrays and
/// the lists that Start fills on this one component.
/// </summary>
public class MeshManager : MonoSingleton<MeshManager> {

    /// <summary>
    /// Each terrain mesh array holds the non-winter variant at index 0 and the winter variant at
    /// index 1. The CAVE and ROLAND arrays are only read at index 0.
    /// </summary>
    public Mesh[] msLand;
    public Mesh[] msWasteland;
    public Mesh[] msSwamp;
    public Mesh[] msCave;
    public Mesh[] msRuins;
    public Mesh[] msRoland;

    /// <summary>
    /// Material arrays follow the same layout as the mesh arrays: index 0 is non-winter and index 1
    /// is winter, so a material must sit at the same index as its mesh.
    /// </summary>
    public Material[] matLand;
    public Material[] matWasteland;
    public Material[] matSwamp;
    public Material[] matCave;
    public Material[] matRuins;
    public Material[] matRoland;

    /// <summary>
    /// Scenery mesh arrays use the same 0/1 layout. msRuinsObject holds five pairs, one per ruin
    /// name that GetMesh knows.
    /// </summary>
    public Mesh[] msWall;
    public Mesh[] msFence;
    public Mesh[] msCookpot;
    public Mesh[] msWorkbench;
    public Mesh[] msCampfire;
    public Mesh[] msTree;
    public Mesh[] msWastelandCactus;
    public Mesh[] msWastelandPlant;
    public Mesh[] msSwampTree;
    public Mesh[] msRuinsObject;

    /// <summary>
    /// Scenery material arrays mirror the scenery mesh arrays index for index, including the five
    /// pairs in matRuinsObject.
    /// </summary>
    public Material[] matWall;
    public Material[] matFence;
    public Material[] matCookpot;
    public Material[] matWorkbench;
    public Material[] matCampfire;
    public Material[] matTree;
    public Material[] matWastelandCactus;
    public Material[] matWastelandPlant;
    public Material[] matSwampTree;
    public Material[] matRuinsObject;

    /// <summary>
    /// UpdateRobby reads this object's MeshFilter directly, so it must carry one.
    /// </summary>
    public GameObject objCampfire;

    /// <summary>
    /// These lists are filled in Start, or replaced there in the case of objLandList. They hold the
    /// objects that the season and relocation methods change.
    /// </summary>
    private List<GameObject> objLandList = new List<GameObject> ();
    private List<GameObject> objWallList = new List<GameObject> ();
    private List<GameObject> objFenceList = new List<GameObject> ();
    private List<GameObject> objTreeList = new List<GameObject> ();
    private List<GameObject> objWastelandCactusList = new List<GameObject> ();
    private List<GameObject> objWastelandPlantList = new List<GameObject> ();
    private List<GameObject> objSwampTreeList = new List<GameObject> ();
    private List<GameObject> objRuinsObjectList = new List<GameObject> ();
    private List<GameObject> objCaveStalactiteList = new List<GameObject> ();

    /// <summary>
    /// Extra trees under these roots are collected in Start and get tree meshes whenever UpdateWall
    /// runs.
    /// </summary>
    [Header ("Robby Extra Objects")]
    public Transform[] tfRobbyAndFarmExtraTreeRoot;
    private List<GameObject> objRobbyAndFarmExtraTreeList = new List<GameObject> ();

    /// <summary>
    /// Only forwards to the base class; no list is filled here, so the lists stay empty until
    /// Start.
    /// </summary>
    public override void Init () {
        base.Init ();
    }

    void Start () {

        // Only the direct children of each root are collected, so a tree nested deeper under a
        // root is never season-swapped.
        for (int i = 0; i < this.tfRobbyAndFarmExtraTreeRoot.Length; i++) {
            for (int j = 0; j < this.tfRobbyAndFarmExtraTreeRoot[i].childCount; j++) {
                this.objRobbyAndFarmExtraTreeList.Add(this.tfRobbyAndFarmExtraTreeRoot[i].GetChild(j).gameObject);
            }
        }

        // Every child of this object is read as a tile with a fixed slot layout: 0 wall, 1 tree, 2
        // cactus or plant, 3 swamp tree, 5 holder of an optional ruin object, 7 fence. A tile with
        // fewer than eight children makes GetChild throw.
        for (int i = 0; i < this.transform.childCount; i++) {
            this.objWallList.Add(this.transform.GetChild(i).GetChild(0).gameObject);
            this.objTreeList.Add(this.transform.GetChild(i).GetChild(1).gameObject);
            // Slot 2 is sorted by a case-sensitive substring test on its name. A name that
            // contains neither word joins neither list, and a name that contains both joins both.
            if (this.transform.GetChild(i).GetChild(2).name.Contains("cactus")) {
                this.objWastelandCactusList.Add(this.transform.GetChild(i).GetChild(2).gameObject);
            }
            if (this.transform.GetChild(i).GetChild(2).name.Contains("plant")) {
                this.objWastelandPlantList.Add(this.transform.GetChild(i).GetChild(2).gameObject);
            }
            this.objSwampTreeList.Add(this.transform.GetChild(i).GetChild(3).gameObject);
            // The ruin holder may be empty. Only its first child is taken, so a tile contributes
            // at most one ruin object.
            if (this.transform.GetChild(i).GetChild(5).childCount > 0) {
                this.objRuinsObjectList.Add(this.transform.GetChild(i).GetChild(5).GetChild(0).gameObject);
            }
            this.objFenceList.Add(this.transform.GetChild(i).GetChild(7).gameObject);
        }
        // Stalactites come only from slot 4 of the first tile, so every stalactite must sit under
        // that single parent.
        for(int i = 0; i < this.transform.GetChild(0).GetChild(4).childCount; i++) {
            this.objCaveStalactiteList.Add(this.transform.GetChild(0).GetChild(4).GetChild(i).gameObject);
        }

        // This replaces the empty list from the field initializer with the one LandController
        // returns, so LandController.instance must already exist when Start runs.
        objLandList = LandController.instance.GetLandList();
    }

    /// <summary>
    /// Any season other than WINTER selects index 0. CAVE and ROLAND ignore the season and always
    /// return index 0. objectName is read only for RUINS_OBJECT.
    /// </summary>
    public Mesh GetMesh (EVM_NAME name, SEASON_STATE seasonState, string objectName = "") {
        switch(name) {
            case EVM_NAME.LAND:
                return seasonState == SEASON_STATE.WINTER ? msLand[1] : msLand[0];
            case EVM_NAME.WASTE_LAND:
                return seasonState == SEASON_STATE.WINTER ? msWasteland[1] : msWasteland[0];
            case EVM_NAME.SWAMP:
                return seasonState == SEASON_STATE.WINTER ? msSwamp[1] : msSwamp[0];
            case EVM_NAME.CAVE:
                return msCave[0];
            case EVM_NAME.RUINS:
                return seasonState == SEASON_STATE.WINTER ? msRuins[1] : msRuins[0];
            case EVM_NAME.ROLAND:
                return msRoland[0];
            case EVM_NAME.TREE:
                return seasonState == SEASON_STATE.WINTER ? msTree[1] : msTree[0];
            case EVM_NAME.WALL:
                return seasonState == SEASON_STATE.WINTER ? msWall[1] : msWall[0];
            case EVM_NAME.FENCE:
                return seasonState == SEASON_STATE.WINTER ? msFence[1] : msFence[0];
            case EVM_NAME.COOKPOT:
                return seasonState == SEASON_STATE.WINTER ? msCookpot[1] : msCookpot[0];
            case EVM_NAME.WORKBENCH:
                return seasonState == SEASON_STATE.WINTER ? msWorkbench[1] : msWorkbench[0];
            case EVM_NAME.CAMPFIRE:
                return seasonState == SEASON_STATE.WINTER ? msCampfire[1] : msCampfire[0];
            case EVM_NAME.WASTE_LAND_CACTUS:
                return seasonState == SEASON_STATE.WINTER ? msWastelandCactus[1] : msWastelandCactus[0];
            case EVM_NAME.WASTE_LAND_PLANT:
                return seasonState == SEASON_STATE.WINTER ? msWastelandPlant[1] : msWastelandPlant[0];
            case EVM_NAME.SWAMP_TREE:
                return seasonState == SEASON_STATE.WINTER ? msSwampTree[1] : msSwampTree[0];
            case EVM_NAME.RUINS_OBJECT:
                // Each ruin name owns a pair at 2k and 2k+1, with the winter variant at the odd
                // index. For example, land_ruins_wall gives index 4 outside winter and index 5 in
                // winter.
                switch(objectName) {
                    case "land_ruins_forge00":
                        return seasonState == SEASON_STATE.WINTER ? msRuinsObject[1] : msRuinsObject[0];
                    case "land_ruins_forge01":
                        return seasonState == SEASON_STATE.WINTER ? msRuinsObject[3] : msRuinsObject[2];
                    case "land_ruins_wall":
                        return seasonState == SEASON_STATE.WINTER ? msRuinsObject[5] : msRuinsObject[4];
                    case "land_ruins_house00":
                        return seasonState == SEASON_STATE.WINTER ? msRuinsObject[7] : msRuinsObject[6];
                    case "land_ruins_house02":
                        return seasonState == SEASON_STATE.WINTER ? msRuinsObject[9] : msRuinsObject[8];
                }
                break;
        }
        // Reached when the kind is not handled above or a ruin name matches none of the five
        // cases. The caller then assigns null.
        return null;
    }

    /// <summary>
    /// Mirrors GetMesh case for case with the same index layout, so a mesh and its material are
    /// always picked from the same position in their arrays.
    /// </summary>
    public Material GetMaterial (EVM_NAME name, SEASON_STATE seasonState, string objectName = "") {
        switch(name) {
            case EVM_NAME.LAND:
                return seasonState == SEASON_STATE.WINTER ? matLand[1] : matLand[0];
            case EVM_NAME.WASTE_LAND:
                return seasonState == SEASON_STATE.WINTER ? matWasteland[1] : matWasteland[0];
            case EVM_NAME.SWAMP:
                return seasonState == SEASON_STATE.WINTER ? matSwamp[1] : matSwamp[0];
            case EVM_NAME.CAVE:
                return matCave[0];
            case EVM_NAME.RUINS:
                return seasonState == SEASON_STATE.WINTER ? matRuins[1] : matRuins[0];
            case EVM_NAME.ROLAND:
                return matRoland[0];
            case EVM_NAME.TREE:
                return seasonState == SEASON_STATE.WINTER ? matTree[1] : matTree[0];
            case EVM_NAME.WALL:
                return seasonState == SEASON_STATE.WINTER ? matWall[1] : matWall[0];
            case EVM_NAME.FENCE:
                return seasonState == SEASON_STATE.WINTER ? matFence[1] : matFence[0];
            case EVM_NAME.COOKPOT:
                return seasonState == SEASON_STATE.WINTER ? matCookpot[1] : matCookpot[0];
            case EVM_NAME.WORKBENCH:
                return seasonState == SEASON_STATE.WINTER ? matWorkbench[1] : matWorkbench[0];
            case EVM_NAME.CAMPFIRE:
                return seasonState == SEASON_STATE.WINTER ? matCampfire[1] : matCampfire[0];
            case EVM_NAME.WASTE_LAND_CACTUS:
                return seasonState == SEASON_STATE.WINTER ? matWastelandCactus[1] : matWastelandCactus[0];
            case EVM_NAME.WASTE_LAND_PLANT:
                return seasonState == SEASON_STATE.WINTER ? matWastelandPlant[1] : matWastelandPlant[0];
            case EVM_NAME.SWAMP_TREE:
                return seasonState == SEASON_STATE.WINTER ? matSwampTree[1] : matSwampTree[0];
            case EVM_NAME.RUINS_OBJECT:
                switch(objectName) {
                    case "land_ruins_forge00":
                        return seasonState == SEASON_STATE.WINTER ? matRuinsObject[1] : matRuinsObject[0];
                    case "land_ruins_forge01":
                        return seasonState == SEASON_STATE.WINTER ? matRuinsObject[3] : matRuinsObject[2];
                    case "land_ruins_wall":
                        return seasonState == SEASON_STATE.WINTER ? matRuinsObject[5] : matRuinsObject[4];
                    case "land_ruins_house00":
                        return seasonState == SEASON_STATE.WINTER ? matRuinsObject[7] : matRuinsObject[6];
                    case "land_ruins_house02":
                        return seasonState == SEASON_STATE.WINTER ? matRuinsObject[9] : matRuinsObject[8];
                }
                break;
        }
        return null;
    }

    /// <summary>
    /// Only the scenery of the given map is refreshed, and each branch also retextures the land
    /// tiles with the matching terrain kind. A map state with no case changes nothing.
    /// </summary>
    public void UpdateSeason (SEASON_STATE seasonState, MAP_STATE mapState) {
        switch (mapState) {
            // In the lobby, UpdateWall also swaps the extra trees. Cookpot, workbench and campfire
            // are handled through UpdateRobby.
            case MAP_STATE.ROBBY:
                this.UpdateWall(seasonState);
                this.UpdateRobby(seasonState);
                this.UpdateLand(seasonState, EVM_NAME.LAND);
                break;
            case MAP_STATE.FOREST:
                this.UpdateTree(seasonState);
                this.UpdateLand(seasonState, EVM_NAME.LAND);
                break;
            case MAP_STATE.WASTE_LAND:
                this.UpdateWastelandCactus(seasonState);
                this.UpdateWastelandPlant(seasonState);
                this.UpdateLand(seasonState, EVM_NAME.WASTE_LAND);
                break;
            case MAP_STATE.SWAMP:
                this.UpdateSwampTree(seasonState);
                this.UpdateLand(seasonState, EVM_NAME.SWAMP);
                break;
            case MAP_STATE.CAVE:
                this.UpdateLand(seasonState, EVM_NAME.CAVE);
                break;
            case MAP_STATE.RUINS:
                this.UpdateRuinsObject(seasonState);
                this.UpdateLand(seasonState, EVM_NAME.RUINS);
                break;
            case MAP_STATE.ROLAND:
                this.UpdateLand(seasonState, EVM_NAME.ROLAND);
                break;
            // The farm reuses the plain LAND terrain assets and refreshes only the fences among
            // the scenery.
            case MAP_STATE.FARM:
                this.UpdateFence(seasonState);
                this.UpdateLand(seasonState, EVM_NAME.LAND);
                break;
        }
    }

    /// <summary>
    /// Every land tile gets the same mesh and material for the chosen terrain kind. The assets are
    /// looked up again for each object.
    /// </summary>
    private void UpdateLand (SEASON_STATE seasonState, EVM_NAME evmName) {
        this.objLandList.ForEach(value =>
            {
                // An object without a MeshFilter or MeshRenderer is skipped for that part only.
                // For example, a tile with a renderer but no filter still gets the material.
                if (value.GetComponent<MeshFilter>() != null) {
                    value.GetComponent<MeshFilter>().mesh = GetMesh(evmName, seasonState);
                }
                if (value.GetComponent<MeshRenderer>() != null) {
                    value.GetComponent<MeshRenderer>().material = GetMaterial(evmName, seasonState);
                }
            });
    }

    /// <summary>
    /// Uses the TREE assets for every tree collected from tile slot 1.
    /// </summary>
    private void UpdateTree (SEASON_STATE seasonState) {
        this.objTreeList.ForEach(value =>
            {
                if (value.GetComponent<MeshFilter>() != null) {
                    value.GetComponent<MeshFilter>().mesh = GetMesh(EVM_NAME.TREE, seasonState);
                }
                if (value.GetComponent<MeshRenderer>() != null) {
                    value.GetComponent<MeshRenderer>().material = GetMaterial(EVM_NAME.TREE, seasonState);
                }
            });
    }

    /// <summary>
    /// Handles walls first, then the extra tree roots. In the shown code this runs only from the
    /// ROBBY branch, so those extra trees change season only there.
    /// </summary>
    private void UpdateWall (SEASON_STATE seasonState) {
        this.objWallList.ForEach(value =>
            {
                if (value.GetComponent<MeshFilter>() != null) {
                    value.GetComponent<MeshFilter>().mesh = GetMesh(EVM_NAME.WALL, seasonState);
                }
                if (value.GetComponent<MeshRenderer>() != null) {
                    value.GetComponent<MeshRenderer>().material = GetMaterial(EVM_NAME.WALL, seasonState);
                }
            });
        // The extra trees use the TREE assets, the same as the forest trees.
        this.objRobbyAndFarmExtraTreeList.ForEach(value =>
            {
                if (value.GetComponent<MeshFilter>() != null) {
                    value.GetComponent<MeshFilter>().mesh = GetMesh(EVM_NAME.TREE, seasonState);
                }
                if (value.GetComponent<MeshRenderer>() != null) {
                    value.GetComponent<MeshRenderer>().material = GetMaterial(EVM_NAME.TREE, seasonState);
                }
            });
    }

    /// <summary>
    /// Fences come from tile slot 7 and change only when UpdateSeason runs for FARM.
    /// </summary>
    private void UpdateFence (SEASON_STATE seasonState) {
        this.objFenceList.ForEach(value =>
            {
                if (value.GetComponent<MeshFilter>() != null) {
                    value.GetComponent<MeshFilter>().mesh = GetMesh(EVM_NAME.FENCE, seasonState);
                }
                if (value.GetComponent<MeshRenderer>() != null) {
                    value.GetComponent<MeshRenderer>().material = GetMaterial(EVM_NAME.FENCE, seasonState);
                }
            });
    }

    /// <summary>
    /// Cookpot and workbench switch through their own controllers' SeasonsChange. The campfire gets
    /// only a new mesh here; its material is left as it is.
    /// </summary>
    private void UpdateRobby (SEASON_STATE seasonState) {
        CookpotController.instance.SeasonsChange(seasonState);
        WorkbenchController.instance.SeasonsChange(seasonState);
        this.objCampfire.GetComponent<MeshFilter>().mesh = GetMesh(EVM_NAME.CAMPFIRE, seasonState);
    }

    /// <summary>
    /// Applies the cactus assets to the slot-2 objects whose names contain cactus.
    /// </summary>
    private void UpdateWastelandCactus (SEASON_STATE seasonState) {
        this.objWastelandCactusList.ForEach(value =>
            {
                if (value.GetComponent<MeshFilter>() != null) {
                        value.GetComponent<MeshFilter>().mesh = GetMesh(EVM_NAME.WASTE_LAND_CACTUS, seasonState);
                    }
                if (value.GetComponent<MeshRenderer>() != null) {
                        value.GetComponent<MeshRenderer>().material = GetMaterial(EVM_NAME.WASTE_LAND_CACTUS, seasonState);
                    }
            });
    }

    /// <summary>
    /// Applies the plant assets to the slot-2 objects whose names contain plant.
    /// </summary>
    private void UpdateWastelandPlant (SEASON_STATE seasonState) {
        this.objWastelandPlantList.ForEach(value =>
            {
                if (value.GetComponent<MeshFilter>() != null) {
                        value.GetComponent<MeshFilter>().mesh = GetMesh(EVM_NAME.WASTE_LAND_PLANT, seasonState);
                    }
                if (value.GetComponent<MeshRenderer>() != null) {
                        value.GetComponent<MeshRenderer>().material = GetMaterial(EVM_NAME.WASTE_LAND_PLANT, seasonState);
                    }
            });
    }

    /// <summary>
    /// Applies the swamp tree assets to each object from tile slot 3.
    /// </summary>
    private void UpdateSwampTree (SEASON_STATE seasonState) {
        this.objSwampTreeList.ForEach(value =>
            {
                if (value.GetComponent<MeshFilter>() != null) {
                        value.GetComponent<MeshFilter>().mesh = GetMesh(EVM_NAME.SWAMP_TREE, seasonState);
                    }
                if (value.GetComponent<MeshRenderer>() != null) {
                        value.GetComponent<MeshRenderer>().material = GetMaterial(EVM_NAME.SWAMP_TREE, seasonState);
                    }
            });
    }

    /// <summary>
    /// Passes each object's own name so GetMesh and GetMaterial can choose the matching ruin pair.
    /// The GameObject name must equal one of the five known names exactly.
    /// </summary>
    private void UpdateRuinsObject (SEASON_STATE seasonState) {
        this.objRuinsObjectList.ForEach(value =>
            {
                if (value.GetComponent<MeshFilter>() != null) {
                    value.GetComponent<MeshFilter>().mesh = GetMesh(EVM_NAME.RUINS_OBJECT, seasonState, value.name);
                }
                if (value.GetComponent<MeshRenderer>() != null) {
                    value.GetComponent<MeshRenderer>().material = GetMaterial(EVM_NAME.RUINS_OBJECT, seasonState, value.name);
                }
            });
    }

    /// <summary>
    /// Snapshot of a transform's local position, local rotation and parent, recorded before any
    /// object is moved.
    /// </summary>
    private class Relocate {
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Transform parent;
        public Relocate (Vector3 localPosition, Transform parent, Quaternion localRotation) {
            this.localPosition = localPosition;
            this.parent = parent;
            this.localRotation = localRotation;
        }
    }

    /// <summary>
    /// Only FOREST, WASTE_LAND, SWAMP and CAVE are handled. Each branch reads the list's transforms
    /// in an order from NoOverlapRandom, then applies the recorded slots one by one in list order.
    /// </summary>
    public void RelocateObjects (MAP_STATE mapState) {
        // newObjectList2 is used only for the wasteland plants, so cacti and plants are shuffled
        // independently of each other.
        List<Relocate> newObjectList = new List<Relocate> ();
        List<Relocate> newObjectList2 = new List<Relocate> ();
        switch (mapState) {
            case MAP_STATE.FOREST:
                // Snapshots are taken in a pass of their own, before any transform is changed, so
                // each tree reads a parent from before the move even if another tree has already
                // been moved there.
                List<int> randomValue = NoOverlapRandom.GetValue (0, this.objTreeList.Count, this.objTreeList.Count);
                randomValue.ForEach (value =>
                    {
                        newObjectList.Add (new Relocate (this.objTreeList[value].transform.localPosition, this.objTreeList[value].transform.parent, this.objTreeList[value].transform.localRotation));
                    });
                // Offsets are drawn on the X and Z axes only, within plus or minus this value in
                // parent-local units. Y stays 0, so every tree sits at its new parent's height.
                float interval = 0.6f;
                for (int i = 0; i < this.objTreeList.Count; i++) {
                    // Tree i takes the parent and rotation recorded at position i of the shuffled
                    // snapshot, but a fresh random position instead of the recorded one.
                    this.objTreeList[i].transform.parent = newObjectList[i].parent;
                    this.objTreeList[i].transform.localPosition = new Vector3 (UnityEngine.Random.Range (-interval, interval), 0f, UnityEngine.Random.Range (-interval, interval));
                    this.objTreeList[i].transform.localRotation = newObjectList[i].localRotation;
                    // A uniform scale between 0.06 and 0.075 is drawn for each tree, so trees
                    // differ in size after each call.
                    float size = UnityEngine.Random.Range (0.06f, 0.075f);
                    this.objTreeList[i].transform.localScale = new Vector3 (size, size, size);
                }
                break;
            case MAP_STATE.WASTE_LAND:
                // Cacti and plants each get their own shuffle over their own list length.
                List<int> randomValue2 = NoOverlapRandom.GetValue (0, this.objWastelandCactusList.Count, this.objWastelandCactusList.Count);
                List<int> randomValue3 = NoOverlapRandom.GetValue (0, this.objWastelandPlantList.Count, this.objWastelandPlantList.Count);
                randomValue2.ForEach (value =>
                    {
                        newObjectList.Add (new Relocate (this.objWastelandCactusList[value].transform.localPosition, this.objWastelandCactusList[value].transform.parent, Quaternion.identity));
                    });
                randomValue3.ForEach (value =>
                    {
                        newObjectList2.Add (new Relocate (this.objWastelandPlantList[value].transform.localPosition, this.objWastelandPlantList[value].transform.parent, Quaternion.identity));
                    });
                // The wasteland offset range is narrower, plus or minus 0.2. Rotation is never
                // assigned in this branch, so cacti and plants keep their own rotation.
                float interval2 = 0.2f;
                // Each cactus gets a shuffled parent, a random offset and a uniform scale between
                // 0.045 and 0.065.
                for (int i = 0; i < this.objWastelandCactusList.Count; i++) {
                    this.objWastelandCactusList[i].transform.parent = newObjectList[i].parent;
                    this.objWastelandCactusList[i].transform.localPosition = new Vector3 (UnityEngine.Random.Range (-interval2, interval2), 0f, UnityEngine.Random.Range (-interval2, interval2));
                    float size = UnityEngine.Random.Range (0.045f, 0.065f);
                    this.objWastelandCactusList[i].transform.localScale = new Vector3 (size, size, size);
                }
                for (int i = 0; i < this.objWastelandPlantList.Count; i++) {
                    this.objWastelandPlantList[i].transform.parent = newObjectList2[i].parent;
                    this.objWastelandPlantList[i].transform.localPosition = new Vector3 (UnityEngine.Random.Range (-interval2, interval2), 0f, UnityEngine.Random.Range (-interval2, interval2));
                    float size = UnityEngine.Random.Range (0.045f, 0.065f);
                    this.objWastelandPlantList[i].transform.localScale = new Vector3 (size, size, size);
                }
                break;
            case MAP_STATE.SWAMP:
                // Swamp trees are shuffled over their own list, the same way as the forest trees.
                List<int> randomValue4 = NoOverlapRandom.GetValue (0, this.objSwampTreeList.Count, this.objSwampTreeList.Count);
                randomValue4.ForEach (value =>
                    {
                        newObjectList.Add (new Relocate (this.objSwampTreeList[value].transform.localPosition, this.objSwampTreeList[value].transform.parent, Quaternion.identity));
                    });
                float interval3 = 0.6f;
                for (int i = 0; i < this.objTreeList.Count; i++) {
                    this.objSwampTreeList[i].transform.parent = newObjectList[i].parent;
                    this.objSwampTreeList[i].transform.localPosition = new Vector3 (UnityEngine.Random.Range (-interval3, interval3), 0f, UnityEngine.Random.Range (-interval3, interval3));
                    // Random.Range with int arguments returns 1 or 2, and integer division turns
                    // that into a yaw of 360 or 180 degrees. The fixed -90 degrees on X keeps the
                    // model's tilt.
                    this.objSwampTreeList[i].transform.localRotation = Quaternion.Euler(-90f, (360 / UnityEngine.Random.Range(1, 3)), 0f);
                    float size = UnityEngine.Random.Range (0.065f, 0.075f);
                    this.objSwampTreeList[i].transform.localScale = new Vector3 (size, size, size);
                }
                break;
            case MAP_STATE.CAVE:
                // Stalactites keep their parent, and the shuffle only swaps their recorded local
                // positions among themselves.
                List<int> randomValue5 = NoOverlapRandom.GetValue (0, this.objCaveStalactiteList.Count, this.objCaveStalactiteList.Count);
                randomValue5.ForEach (value =>
                    {
                        newObjectList.Add (new Relocate (this.objCaveStalactiteList[value].transform.localPosition, this.objCaveStalactiteList[value].transform.parent, Quaternion.identity));
                    });
                for (int i = 0; i < this.objCaveStalactiteList.Count; i++) {
                    // The snapshot stores Quaternion.identity instead of the real rotation, so
                    // every stalactite ends up with zero local rotation.
                    this.objCaveStalactiteList[i].transform.localPosition = newObjectList[i].localPosition;
                    this.objCaveStalactiteList[i].transform.localRotation = newObjectList[i].localRotation;
                    float size = UnityEngine.Random.Range (1f, 2f);
                    // X and Y scale are drawn together from 1 to 2 while Z stays at 1.
                    this.objCaveStalactiteList[i].transform.localScale = new Vector3(size, size, 1f);
                }
                break;
        }
    }
}
