/*
 * Reads the static game tables from XML resources into LocalData's lists, and writes or reads the
 * player's save files under the persistent data path. Each table goes through Fill, which hands
 * every root child to a reader that builds one object from attributes. The readers use small
 * helpers: a missing attribute reads as an empty string, 0 or false, but EnumOf throws on it. Save
 * methods build a whole XElement tree from LocalData and overwrite the file. Load methods walk
 * LoadSaved's elements, of which there are none when no file exists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Loads the game data and saves the player's equipment, buffs, tools and attribute points.
/// Its Awake must run before every other Awake in the scene: it fills LocalData's static lists
/// from Resources/Data/*.xml, the language pack from Resources/Language/, and the saved attribute
/// points. Text in the data files has an English attribute (text) and a Korean one (text_ko);
/// the language is the one saved under PlayerPrefs "language" (English when none is saved).
/// </summary>
public class XmlDataLoader : MonoBehaviour {
    public static XmlDataLoader instance;

    private const string equipmentFileName = "equipment.xml";
    private const string buffFileName = "buff.xml";
    private const string toolsFileName = "tools.xml";
    private const string attributeFileName = "attribute.xml";

    /// <summary>
    /// Set once in Awake before any table is read; Text checks it, so texts already loaded keep
    /// their language if it changes later.
    /// </summary>
    private bool korean;

    void Awake() {
        instance = this;

        SystemLanguage language = SystemLanguage.English;
        // The saved int is cast to SystemLanguage, and any value but Korean gives the English
        // texts and language pack.
        if (PlayerPrefs.HasKey("language")) {
            language = (SystemLanguage)PlayerPrefs.GetInt("language");
        }
        korean = language == SystemLanguage.Korean;

        // Static data must come first: the attribute load matches saved names against
        // myCharacterDataList, which LoadStaticData fills, and a character not yet in the list has
        // its saved points skipped.
        LoadStaticData();
        LocalData.languagePack.LoadXml(Resources.Load<TextAsset>(korean ? "Language/Korean" : "Language/English").text);
        LoadCurrentCharacterAttributeXml();
    }

    #region static data
    private void LoadStaticData() {
        // accArr always has three entries: "10,20" gives {10, 20, 0}, and "1.9" becomes 1, since
        // Ints truncates.
        Fill(LocalData.monsterDataList, "Monsters", e => new MonsterData {
            name = Str(e, "name"), hp = Float(e, "hp"), dmg = Float(e, "dmg"), mental = Int(e, "mental"),
            accArr = Ints(e, "acc", 3)
        });
        Fill(LocalData.buffDataList, "Buffs", e => new BuffData { name = Str(e, "name"), dicData = Dic(e, "stats") });
        Fill(LocalData.foodDataList, "Foods", ReadFood);
        Fill(LocalData.equipmentDataList, "Equipments", ReadEquipment);
        Fill(LocalData.cookBlueprintDataList, "CookBlueprints", e => new CookBlueprintData {
            name = Str(e, "name"), reqTier = Int(e, "tier"), dicData = Dic(e, "cost")
        });
        Fill(LocalData.materialBlueprintDataList, "MaterialBlueprints", e => new MaterialBlueprintData {
            name = Str(e, "name"), reqTier = Int(e, "tier"), dicData = Dic(e, "cost")
        });
        Fill(LocalData.equipmentBlueprintDataList, "EquipmentBlueprints", e => new EquipmentBlueprintData {
            name = Str(e, "name"), reqTier = Int(e, "tier"), dicData = Dic(e, "cost")
        });
        Fill(LocalData.backpackUpgradeDataList, "BackpackUpgrades", e => new BackpackUpgradeData {
            reqTier = Int(e, "tier"), weight = Int(e, "weight"), onlyData = Bool(e, "onlyData"), dicData = Dic(e, "cost")
        });
        Fill(LocalData.workbenchUpgradeDataList, "WorkbenchUpgrades", e => new WorkbenchUpgradeData {
            reqTier = Int(e, "tier"), dicData = Dic(e, "cost")
        });
        Fill(LocalData.cookingPotUpgradeDataList, "CookingPotUpgrades", e => new CookingPotUpgradeData {
            reqTier = Int(e, "tier"), dicData = Dic(e, "cost")
        });
        Fill(LocalData.seasonDataList, "Seasons", e => new SeasonData {
            name = Str(e, "name"), seasonState = EnumOf<SEASON_STATE>(e, "season"), dayState = EnumOf<DAY_STATE>(e, "day"),
            hp = Int(e, "hp"), hunger = Int(e, "hunger"), mental = Int(e, "mental")
        });
        // Rows in SEASON_STATE order: the list is indexed by the season's value.
        Fill(LocalData.seasonTimeDataList, "SeasonTimes", e => new SeasonTimeData {
            seasonState = EnumOf<SEASON_STATE>(e, "season"), day = Int(e, "day")
        });
        // Each "name:count" pair of the items attribute becomes one LootingItem; a repeated name
        // keeps only its last count.
        Fill(LocalData.monsterLootingDataList, "MonsterLootings", e => new MonsterLootingData {
            name = Str(e, "name"),
            lootingItemList = Dic(e, "items").Select(kv => new LootingItem { name = kv.Key, value = kv.Value }).ToList()
        });
        // One row per map state, and every item in it is tagged ITEM, whatever it is.
        Fill(LocalData.boxLootingDataListOnlyForItems, "BoxLootingItems", e => new BoxLootingByMap {
            mapState = EnumOf<MAP_STATE>(e, "state"),
            boxLootingDataList = Dic(e, "items").Select(kv => new BoxLootingData {
                name = kv.Key, category = BOX_LOOTING_CATEGORY.ITEM, value = kv.Value
            }).ToList()
        });
        Fill(LocalData.boxLootingDataListOnlyForMonsters, "BoxLootingMonsters", e => new BoxLootingData {
            name = Str(e, "name"), category = EnumOf<BOX_LOOTING_CATEGORY>(e, "category"), value = Int(e, "value")
        });
        // Rows in CHARACTER_INDEX order: the list is indexed by the character's value.
        Fill(LocalData.myCharacterDataList, "Characters", ReadCharacter);
        Fill(LocalData.npcDataList, "NPCs", ReadNPC);
        Fill(LocalData.conversationEventDataList, "Conversations", e => new ConversationEventData {
            ConversationScheduleDataList = e.Elements("step").Select(ReadConversationStep).ToList()
        });
        // upgradeData follows the order of the step elements, so the first step in the file is the
        // making cost.
        Fill(LocalData.toolUpgradeDataList, "ToolUpgrades", e => new ToolUpgradeData {
            toolType = EnumOf<TOOL_TYPE>(e, "type"),
            upgradeData = e.Elements("step").Select(s => new ToolUpgradeStep { dicData = Dic(s, "cost") }).ToList(),
            desc = Text(e, "desc"), descByUpgrade = Text(e, "descByUpgrade"),
            descBySetup = Text(e, "descBySetup"), descByTurnRemain = Text(e, "descByTurnRemain")
        });
    }

    /// <summary>Replaces the list's contents with one entry per child element of the file's root.</summary>
    private void Fill<T>(List<T> list, string fileName, Func<XElement, T> read) {
        // The path has no extension, so "Monsters" loads Resources/Data/Monsters.xml.
        TextAsset textAsset = Resources.Load<TextAsset>("Data/" + fileName);
        // A missing table throws, which ends Awake, so the language pack and attribute points are
        // not loaded either.
        if (textAsset == null) {
            throw new FileNotFoundException("Missing data file Resources/Data/" + fileName + ".xml");
        }
        // The list object is kept, so code holding LocalData's list sees the new rows. Clear runs
        // before the text is parsed, so malformed XML leaves the list empty.
        list.Clear();
        list.AddRange(XDocument.Parse(textAsset.text).Root.Elements().Select(read));
    }

    private FoodData ReadFood(XElement e) {
        // For example, stats "hp:5" ends as hp 5, hunger 0 and mental 0.
        FoodData data = new FoodData { name = Str(e, "name"), dicData = Dic(e, "stats") };
        // Eating reads these three directly.
        foreach (string key in new[] { "hp", "hunger", "mental" }) {
            if (!data.dicData.ContainsKey(key)) {
                data.dicData[key] = 0;
            }
        }
        return data;
    }

    private EquipmentData ReadEquipment(XElement e) {
        EquipmentData data = new EquipmentData {
            id = Int(e, "id"), name = Str(e, "name"), dpName = Text(e, "dpName"), upgradeName = Str(e, "upgrade"),
            dmg = Floats(e, "dmg", 2), df = Float(e, "df"),
            max_hp = Int(e, "hp"), max_hunger = Int(e, "hunger"), max_mental = Int(e, "mental"),
            crit = Int(e, "crit"), luck = Int(e, "luck"), acc = Int(e, "acc"), evade = Int(e, "evade"),
            max_condition = Int(e, "condition")
        };
        // A piece from the table starts at full condition; LoadCurrentEquipmentXml overwrites it
        // with the saved value.
        data.condition = data.max_condition;
        return data;
    }

    private MyCharacterData ReadCharacter(XElement e) {
        MyCharacterData data = new MyCharacterData {
            name = Str(e, "name"), dpName = Text(e, "dpName"),
            maxHp = Int(e, "hp"), maxHunger = Int(e, "hunger"), maxMental = Int(e, "mental"),
            dmg = Floats(e, "dmg", 2), df = Float(e, "df"),
            crit = Int(e, "crit"), luck = Int(e, "luck"), acc = Int(e, "acc"), evade = Int(e, "evade"),
            reqExpPoint = Int(e, "reqExp"),
            scripts = e.Elements("script").Select(s => Text(s, "text")).ToList(),
            startPackData = Dic(e, "startPack").Select(kv => new ItemData { name = kv.Key, count = kv.Value }).ToList()
        };
        // Characters start full on hp, hunger and mental.
        data.hp = data.maxHp;
        data.hunger = data.maxHunger;
        data.mental = data.maxMental;
        return data;
    }

    private NPC_Data ReadNPC(XElement e) {
        NPC_Data data = new NPC_Data { index = EnumOf<NPC_INDEX>(e, "index"), maxHp = Int(e, "hp") };
        data.hp = data.maxHp;
        // tradeUpgradeDataList gets exactly one entry here, built from the give attribute.
        // tradeDataList gets one entry per trade element, in file order.
        data.tradeUpgradeDataList.Add(new NPC_TradeUpgradeData { dicData = Dic(e, "give") });
        foreach (XElement trade in e.Elements("trade")) {
            data.tradeDataList.Add(new NPC_TradeData {
                tradeItemDataList = trade.Elements("item").Select(i => new NPC_TradeItemData {
                    index = EnumOf<ITEM_INDEX>(i, "index"), dicData = Dic(i, "pay")
                }).ToList()
            });
        }
        return data;
    }

    private ConversationScheduleData ReadConversationStep(XElement e) {
        // Both are padded to two values, so a missing pos puts the focus at (0, 0); rect's z is
        // always 0.
        float[] pos = Floats(e, "pos", 2);
        float[] rect = Floats(e, "rect", 2);
        ConversationScheduleData data = new ConversationScheduleData {
            text = Text(e, "text"),
            actionEventCallback = Str(e, "callback").Length > 0 ? EnumOf<ACTION_EVENT_CALLBACK_STATE>(e, "callback") : ACTION_EVENT_CALLBACK_STATE.NONE,
            guideFocusData = new GuideFocusData {
                position = new Vector2(pos[0], pos[1]), rect = new Vector3(rect[0], rect[1], 0f),
                islock = Bool(e, "lock"), arrowDir = Bool(e, "arrow")
            }
        };
        // Each comma-separated name must match an ACTION_EVENT_STATE member, case included; with
        // no actions the list gets nothing.
        foreach (string action in Split(Str(e, "actions"), ',')) {
            data.actionEventList.Add((ACTION_EVENT_STATE)System.Enum.Parse(typeof(ACTION_EVENT_STATE), action));
        }
        return data;
    }
    #endregion

    #region saved state
    public void SaveCurrentEquipmentXml() {
        // The whole current list is written each time, replacing the previous file.
        Save(equipmentFileName, new XElement("equipments", LocalData.curEquipmentItemList.Select(value =>
            new XElement("equipment", new XAttribute("name", value.name), new XAttribute("native_id", value.native_id),
                new XAttribute("condition", value.condition), new XAttribute("slot", value.slot)))));
    }

    /// <summary>
    /// Rebuilds curEquipmentItemList from the save: each piece is a copy of its data entry with the
    /// saved native_id, condition and slot.
    /// </summary>
    public void LoadCurrentEquipmentXml() {
        LocalData.curEquipmentItemList.Clear();
        foreach (XElement e in LoadSaved(equipmentFileName)) {
            string name = Str(e, "name");
            // The first data entry with the saved name is used. An unknown name is only warned
            // about, so one stale entry does not stop the rest from loading.
            EquipmentData template = LocalData.equipmentDataList.Find(value => value.name == name);
            if (template == null) {
                Debug.LogWarning("XmlDataLoader: unknown saved equipment " + name);
                continue;
            }
            EquipmentData data = template.Clone();
            // Only these three fields come from the save; every other stat comes from the data
            // entry.
            data.native_id = Int(e, "native_id");
            data.condition = Int(e, "condition");
            data.slot = Int(e, "slot");
            LocalData.curEquipmentItemList.Add(data);
        }
    }

    public void SaveBuffXml() {
        // kind is written by its enum name, which LoadBuffXml parses back with EnumOf.
        Save(buffFileName, new XElement("buffs", LocalData.curBuffList.Select(value =>
            new XElement("buff", new XAttribute("kind", value.kind), new XAttribute("count", value.count)))));
    }

    public void LoadBuffXml() {
        LocalData.curBuffList.Clear();
        foreach (XElement e in LoadSaved(buffFileName)) {
            LocalData.curBuffList.Add(new BuffInfo(EnumOf<BUFF_KIND>(e, "kind"), Int(e, "count")));
        }
    }

    public void SaveCurrentToolsXml(List<ToolData> toolDataList) {
        // Enums are written by name and bools as "true" or "false", matching EnumOf and the
        // case-insensitive Bool on load.
        Save(toolsFileName, new XElement("tools", toolDataList.Select(tool =>
            new XElement("tool", new XAttribute("type", tool.toolType), new XAttribute("index", tool.clickedToolBtnIndex),
                new XAttribute("tier", tool.tier),
                tool.plantedDataList.Select(planted => {
                    XElement e = new XElement("planted", new XAttribute("slot", planted.slot), new XAttribute("lock", planted.slotLock),
                        new XAttribute("turn", planted.remainGrowthTurn), new XAttribute("item", planted.plantedItemIndex));
                    // The harvest is saved only once it has been rolled; Tool.Load rolls it again
                    // for a set slot that has none.
                    if (planted.predicationData != null) {
                        e.Add(new XAttribute("harvest", planted.predicationData.itemIndex), new XAttribute("harvestCount", planted.predicationData.count));
                    }
                    return e;
                })))));
    }

    /// <summary>The saved tools, at most one per slot index; empty when nothing is saved.</summary>
    public List<ToolData> LoadCurrentToolsXml() {
        List<ToolData> list = new List<ToolData>();
        foreach (XElement e in LoadSaved(toolsFileName)) {
            ToolData tool = new ToolData { toolType = EnumOf<TOOL_TYPE>(e, "type"), clickedToolBtnIndex = Int(e, "index"), tier = Int(e, "tier") };
            // With two tools saved on the same slot index, the first is kept and the later one is
            // skipped whole.
            if (list.Exists(value => value.clickedToolBtnIndex == tool.clickedToolBtnIndex)) {
                continue;
            }
            foreach (XElement p in e.Elements("planted")) {
                PlantedData planted = new PlantedData {
                    slot = Int(p, "slot"), slotLock = Bool(p, "lock"), remainGrowthTurn = Int(p, "turn"),
                    plantedItemIndex = EnumOf<ITEM_INDEX>(p, "item")
                };
                if (p.Attribute("harvest") != null) {
                    planted.predicationData = new HarvestData(EnumOf<ITEM_INDEX>(p, "harvest"), Int(p, "harvestCount"));
                }
                tool.plantedDataList.Add(planted);
            }
            // A tool saved with no planted element still gets an empty slot 0, which Tool and the
            // menus index directly.
            if (tool.plantedDataList.Count == 0) {
                tool.plantedDataList.Add(new PlantedData());
            }
            list.Add(tool);
        }
        return list;
    }

    /// <summary>Writes every character's attribute points (one attribute per INFO_DISPLAY_STATE key).</summary>
    public void SaveCurrentCharacterAttributeXml() {
        // Each character element has its name plus one attribute per dicAttributePoint key, named
        // by the enum member.
        Save(attributeFileName, new XElement("characters", LocalData.myCharacterDataList.Select(character =>
            new XElement("character", new XAttribute("name", character.name),
                character.dicAttributePoint.Select(kv => new XAttribute(kv.Key.ToString(), kv.Value))))));
    }

    /// <summary>Merges the saved attribute points into myCharacterDataList (matched by name).</summary>
    private void LoadCurrentCharacterAttributeXml() {
        foreach (XElement e in LoadSaved(attributeFileName)) {
            string name = Str(e, "name");
            MyCharacterData character = LocalData.myCharacterDataList.Find(value => value.name == name);
            if (character == null) {
                continue;
            }
            // Attributes that name no INFO_DISPLAY_STATE member are ignored, and points missing
            // from the file keep their current value.
            foreach (XAttribute attribute in e.Attributes()) {
                INFO_DISPLAY_STATE state;
                if (attribute.Name != "name" && System.Enum.TryParse(attribute.Name.LocalName, out state)) {
                    character.dicAttributePoint[state] = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
                }
            }
        }
    }

    private string SavePath(string fileName) {
        return Path.Combine(Application.persistentDataPath, fileName);
    }

    private void Save(string fileName, XElement root) {
        // Creating a directory that already exists does nothing, so this is only needed on a first
        // save.
        Directory.CreateDirectory(Application.persistentDataPath);
        new XDocument(root).Save(SavePath(fileName));
    }

    /// <summary>The child elements of a saved file's root; none when the file does not exist.</summary>
    private IEnumerable<XElement> LoadSaved(string fileName) {
        string path = SavePath(fileName);
        if (!File.Exists(path)) {
            return new XElement[0];
        }
        // ToList reads every element at once, so callers get a plain list rather than a lazy query
        // over the document.
        return XDocument.Load(path).Root.Elements().ToList();
    }
    #endregion

    #region attribute helpers
    private static string Str(XElement e, string name) {
        XAttribute attribute = e.Attribute(name);
        // An empty string for a missing attribute is what makes Int and Float return 0 and Bool
        // return false.
        return attribute == null ? string.Empty : attribute.Value;
    }

    /// <summary>The text in the current language: name_ko in Korean when present, else name.</summary>
    private string Text(XElement e, string name) {
        // In Korean, a row with no _ko attribute falls back to its plain text.
        if (korean && e.Attribute(name + "_ko") != null) {
            return Str(e, name + "_ko");
        }
        return Str(e, name);
    }

    private static int Int(XElement e, string name) {
        string value = Str(e, name);
        // The invariant culture keeps parsing the same on every device locale; it matters most for
        // Float, where "0.5" would fail under a comma-decimal locale.
        return value.Length == 0 ? 0 : int.Parse(value, CultureInfo.InvariantCulture);
    }

    private static float Float(XElement e, string name) {
        string value = Str(e, name);
        return value.Length == 0 ? 0f : float.Parse(value, CultureInfo.InvariantCulture);
    }

    private static bool Bool(XElement e, string name) {
        // Only "true", in any case, is true; "1" or "yes" read as false.
        return Str(e, name).Equals("true", StringComparison.OrdinalIgnoreCase);
    }

    private static T EnumOf<T>(XElement e, string name) where T : struct {
        // The match is case-sensitive, and a missing attribute parses as an empty string, which
        // throws, so every enum attribute is required.
        return (T)System.Enum.Parse(typeof(T), Str(e, name));
    }

    private static string[] Split(string value, char separator) {
        // Empty pieces are dropped before trimming, so "a,,b" gives two entries, but a piece of
        // only spaces such as "a, ,b" becomes an empty middle entry.
        return value.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
    }

    /// <summary>"a,b,c" as floats, padded with 0 to length.</summary>
    private static float[] Floats(XElement e, string name, int length) {
        float[] result = new float[length];
        string[] parts = Split(Str(e, name), ',');
        // Values past length are ignored, so "1,2,3" with length 2 gives {1, 2}.
        for (int i = 0; i < parts.Length && i < length; i++) {
            result[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
        }
        return result;
    }

    private static int[] Ints(XElement e, string name, int length) {
        // The cast truncates toward zero: "2.7,-1.5" gives {2, -1}.
        return Floats(e, name, length).Select(value => (int)value).ToArray();
    }

    /// <summary>"key:count,key:count" as a dictionary, in file order.</summary>
    private static Dictionary<string, int> Dic(XElement e, string name) {
        Dictionary<string, int> dic = new Dictionary<string, int>();
        foreach (string pair in Split(Str(e, name), ',')) {
            // Each piece is split at ':'. A piece with no ':' has no kv[1], so reading it throws
            // an IndexOutOfRangeException. A repeated key keeps its last count:
            // "wood:2,stone:1,wood:3" gives wood 3 and stone 1.
            string[] kv = pair.Split(':');
            dic[kv[0].Trim()] = int.Parse(kv[1], CultureInfo.InvariantCulture);
        }
        return dic;
    }
    #endregion
}
