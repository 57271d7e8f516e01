// The game's enums. Where the code casts a value to int (array index, saved int, comparison by
// order) the order and values below are the ones that code needs; the comment on each says which.

/// <summary>Callbacks ActionManager runs when a tutorial step's button is pressed.</summary>
public enum ACTION_EVENT_CALLBACK_STATE
{
    NONE,
    WORK_BENCH_SHORTCUT_BTN_0_ON_CLICK,
    ACTION_EVENT_CALLBACK_BTN_0_WORK_BENCH_COMBINED_ITEM_BTN,
    MIXED_ITEM_CONFIRM_PANAL_MANAGER_0_MAKE,
    ACTION_EVENT_CALLBACK_BTN_0_STORED_ITEM_BTN,
    ITEM_EQUIP_PANAL_MANAGER_0_EQUIP,
    WORK_BENCH_OUT_BTN_0_ON_CLICK,
    OPEN_MAP_BNT_0_ON_CLICK,
}

/// <summary>Tutorial action steps ActionManager plays; the name is also written out as text.</summary>
public enum ACTION_EVENT_STATE
{
    NONE,
    CHARACTER_0_WAKE_UP,
    CONVERSATION_PANAL_MANAGER_0_IN,
    CONVERSATION_PANAL_MANAGER_0_IN_CALLBACK,
    CONVERSATION_PANAL_MANAGER_0_MOVE_LEFT_PORTRAIT,
    CONVERSATION_PANAL_MANAGER_0_MOVE_RIGHT_PORTRAIT,
    CONVERSATION_PANAL_MANAGER_0_MOVE_UP_TWEEN_TALK_PANAL,
    CONVERSATION_PANAL_MANAGER_0_MOVE_DOWN_TWEEN_TALK_PANAL,
    CONVERSATION_PANAL_MANAGER_0_RETURN_TO_ORIGINAL_POS_TWEEN_TALK_PANAL,
    ACTION_MANAGER_0_SET_GUIDE_FOCUS,
    ACTION_MANAGER_0_SET_GUIDE_FOCUS_BY_CHARACTER,
    ACTION_MANAGER_0_SET_GUIDE_FOCUS_BY_SEASON,
    ACTION_MANAGER_0_SET_GUIDE_FOCUS_BY_DAY,
    ACTION_MANAGER_0_UPDATE_GUIDE_FOCUS_BY_OPEN_MAP_BTN,
    ACTION_MANAGER_0_NO_GUIDE_FOCUS,
}

/// <summary>Extra callback a stored-item button runs during the tutorial.</summary>
public enum ADD_EVENT_CALLBACK
{
    NONE,
    ADD_ACTION_EVENT_CALLBACK_BTN_0_STORED_ITEM_BTN_MAKE_WOOD_SWORD,
}

/// <summary>States of the auto-explore button.</summary>
public enum AUTO_BUTTON_STATE
{
    ACTIVATE,
    DEACTIVATE,
    IMMEDIATELY_ACTIVATE,
    IMMEDIATELY_DEACTIVATE,
    ALPHA_TWEEN,
}

/// <summary>Kind of fight: a field monster, a raid or a boss.</summary>
public enum BATTLE_CATEGORY
{
    DEFAULT_BATTLE,
    RAID_BATTLE,
    BOSS_BATTLE,
}

/// <summary>Category of a looting row; the data files spell these names.</summary>
public enum BOX_LOOTING_CATEGORY
{
    NONE,
    ITEM,
    MONSTER,
    NORMAL_MONSTER,
    DEFAULT_MONSTER,
    FOREST_MONSTER,
    WASTE_LAND_MONSTER,
    SWAMP_MONSTER,
    CAVE_MONSTER,
    RUINS_MONSTER,
    ROLAND_MONSTER,
    NIGHT_MONSTER,
}

/// <summary>Buffs and debuffs; names are language keys and food data keys (Enum.Parse).</summary>
public enum BUFF_KIND
{
    NONE,
    NORMAL,
    BUFF_DMG_UP,
    BUFF_DMG_DOWN,
    BUFF_DF_UP,
    BUFF_DF_DOWN,
    BUFF_CRIT_UP,
    BUFF_CRIT_DOWN,
    BUFF_LUCK_UP,
    BUFF_LUCK_DOWN,
    BUFF_EVADE_UP,
    BUFF_EVADE_DOWN,
    BUFF_ACC_UP,
    BUFF_ACC_DOWN,
    BUFF_HP_UP,
    BUFF_HP_DOWN_BLEEDING,
    BUFF_HP_DOWN_POISONING,
    BUFF_HUNGER_UP,
    BUFF_HEAT,
    BUFF_COLD,
}

/// <summary>Direction of the caution arrow; the name is its sprite name.</summary>
public enum CAUTION_ARROW_DIRECTION
{
    ARROW_LEFT,
    ARROW_RIGHT,
    ARROW_UP,
    ARROW_DOWN,
    ARROW_LEFT_UP,
    ARROW_LEFT_DOWN,
    ARROW_RIGHT_UP,
    ARROW_RIGHT_DOWN,
}

/// <summary>Button the caution arrow points at; indexes CautionArrowManager.tfArr.</summary>
public enum CAUTION_ARROW_STATE
{
    FOREST_BTN,
    HOME_BTN,
    CAMPFIRE_BTN,
    NEXT_BTN,
}

/// <summary>Heroes; indexes myCharacterDataList and the model arrays, saved as "CharacterIndex" (0 = ALICE).</summary>
public enum CHARACTER_INDEX
{
    ALICE,
    DAISY,
    JACK,
    NONE,
}

/// <summary>Character stats with an info popup; the name is the text key.</summary>
public enum CHARACTER_STATE_INFO
{
    DMG,
    DF,
    CRIT,
    LUCK,
    EVADE,
    ACC,
}

/// <summary>Coat the model wears.</summary>
public enum COAT_STATE
{
    NONE,
    RAIN_COAT,
    WINTER_COAT,
}

/// <summary>What the yes/no confirm panel is asking about.</summary>
public enum CONFIRM_PANAL_TYPE
{
    TOOL_MENU_SOURCE_ITEM_CONFIRM,
    TOOL_MENU_SLOT_CONFIRM,
    REVIEW_REWARD_CONFIRM,
    AD_REWARD_CONFIRM,
    TOOL_REMOVE_CONFIRM,
    CONVERSATION_SKIP_COMFIRM,
    TORCH_TURN_OFF_CONFIRM,
}

/// <summary>Background colour targets by time of day and weather.</summary>
public enum DAY_COLOR_STATE
{
    SUNNY,
    SUNSET,
    NIGHT,
    SUNNY_TO_RAIN_OR_SNOW,
    SUNSET_TO_RAIN_OR_SNOW,
    NIGHT_TO_RAIN_OR_SNOW,
}

/// <summary>Day or night; saved as "Season_Day", where a fresh 0 is DAY_TIME. DAY and NORMAL, which the light, background and Next arrow test, are daytime too.</summary>
public enum DAY_STATE
{
    DAY_TIME,
    NIGHT_TIME,
    DAY = DAY_TIME,
    NORMAL = DAY_TIME,
}

/// <summary>Slot of a stored equipment piece; negative, and the sign flips to positive when equipped.</summary>
public enum EQUIPMENT_SLOT_NUMBER
{
    HEAD_SLOT = -1,
    BODY_SLOT = -2,
    HAND_SLOT = -3,
    CLOTHES_SLOT = -4,
    ACTIVE_SLOT = -5,
}

/// <summary>Objects an in-game event shows; indexes objEventObjectArr. NPCs share values with NPC_INDEX, log names match LOG_EVENT_TYPE.</summary>
public enum EVENT_OBJECT
{
    NONE,
    NPC_LION,
    NPC_SCARECROW,
    NPC_GOBLIN,
    NPC_EXPLORER,
    MAP_PIECE_SIGN,
    FOREST_RANDOM1,
    WASTELAND_RANDOM1,
    SWAMP_RANDOM1,
    CAVE_RANDOM1,
    RUINS_RANDOM1,
    ROLAND_RANDOM1,
    FOREST_RANDOM2,
    WASTELAND_RANDOM2,
    RUINS_RANDOM2,
    COLLECT_FOOD,
    FOREST_RANDOM3,
    ROLAND_RANDOM2,
    RUINS_RANDOM3,
}

/// <summary>Progress of a give event while its panel is open.</summary>
public enum EVENT_PROGRESS_STATE
{
    NONE,
    ING,
    SUCCESS,
    FAIL,
}

/// <summary>Kind of NPC event; the name is part of the language keys.</summary>
public enum EVENT_STATE
{
    GIVE,
    TALK,
    BATTLE,
}

/// <summary>Notice shown after an event opened a map.</summary>
public enum EVENT_SUCCESS_NOTIFY
{
    NONE,
    MAP_OPENED_BY_WASTE_LAND,
    MAP_OPENED_BY_SWAMP,
    MAP_OPENED_BY_CAVE,
    MAP_OPENED_BY_RUINS,
    MAP_OPENED_BY_ROLAND,
}

/// <summary>Environment meshes MeshManager swaps by map and season.</summary>
public enum EVM_NAME
{
    LAND,
    WASTE_LAND,
    SWAMP,
    CAVE,
    RUINS,
    ROLAND,
    TREE,
    WALL,
    FENCE,
    COOKPOT,
    WORKBENCH,
    CAMPFIRE,
    WASTE_LAND_CACTUS,
    WASTE_LAND_PLANT,
    SWAMP_TREE,
    RUINS_OBJECT,
}

/// <summary>Items with a world model in a chest; parsed from the lower-case item name, NONE when there is none.</summary>
public enum FIELD_ITEM_INDEX
{
    NONE,
    LOG,
}

/// <summary>Top-level game state.</summary>
public enum GAME_STATE
{
    NONE,
    MAIN_MENU,
    MENU,
    ROBBY,
    IN_GAME,
    BATTLE,
    RAID_BATTLE,
    FARM,
}

/// <summary>Step of an auto-explore run.</summary>
public enum GAME_STATE_BY_AUTO_EXPLORE
{
    ROBBY,
    IN_GAME_TO_MAKING_CHESTS,
    IN_GAME_TO_MADE_CHESTS,
    IN_GAME_TO_ENEMY_CONTACT,
    IN_GAME_TO_OPENED_BATTLE_PANAL,
    IN_GAME_TO_BATTLING,
    IN_GAME_TO_RAID_END,
    IN_GAME_TO_MOVING_NEXT_ROUND,
}

/// <summary>Bosses in map order (forest to roland); indexes objBossMonsterArr.</summary>
public enum GIANT_MONSTER_KIND
{
    BEAR,
    BEHEMOTH,
    HYDRA,
    GOLEM,
    OGRE,
    CURSED_ROLAND_KNIGHT,
}

/// <summary>Attribute and stat rows of the character panels.</summary>
public enum INFO_DISPLAY_STATE
{
    HP,
    HUNGER,
    MENTAL,
    DMG,
    DF,
    CRIT,
    LUCK,
    EVADE,
    ACC,
    TOTAL_POINT,
    UNUSED_POINT,
    USED_POINT,
}

/// <summary>Item categories.</summary>
public enum ITEM_DATA_CATEGORY
{
    FOOD,
    EQUIPMENT,
    MATERIAL,
    LIVING_THINGS,
    ETC,
}

/// <summary>Items; the lower-cased name is the item name. Values 1..37 are the JOMT shop's stock.</summary>
public enum ITEM_INDEX
{
    NONE,
    // 1..37: JOMT shop (JOMT_PanalManager loops 1..37), in JOMT_ItemBtn's price order.
    LOG,
    STONE,
    GRASS,
    BRANCH,
    ROPE,
    TWINE,
    BOARDS,
    STONE_BLOCK,
    BERRY,
    POTATO,
    CORN,
    WHEAT,
    HONEY,
    RED_MUSHROOM,
    BLUE_MUSHROOM,
    YELLOW_MUSHROOM,
    GREEN_MUSHROOM,
    VIOLET_MUSHROOM,
    POISON,
    HERB,
    MOLD,
    SMALL_MEAT,
    MEAT,
    MONSTER_MEAT,
    BONE,
    FUR,
    GHOST_TEETH,
    WOLF_TEETH,
    RED_STONE,
    YELLOW_STONE,
    CERAMIC,
    BAGUETTE,
    BEER,
    WHISKY,
    WINE,
    ROLAND_JERKY,
    ROLAND_STEEL,
    // Other materials.
    SOUL_STONE,
    OIL,
    RAT,
    BLUE_BIRD,
    RED_BIRD,
    BLUE_FEATHER,
    RED_FEATHER,
    BEAR_FUR,
    BEHEMOTH_S_HAND,
    HYDRA_S_TEETH,
    GOLEM_S_HEART,
    ROLAND_EMBLEM,
    OGRE_HORN,
    SMALL_JERKY,
    JERKY,
    MONSTER_JERKY,
    // Food, potions, bandage.
    BERRY_PIE,
    POTATO_SALAD,
    COOKIE,
    CORN_SOUP,
    BAKED_RED_MUSHROOM,
    BAKED_BLUE_MUSHROOM,
    BAKED_SMALL_MEAT,
    BAKED_MEAT,
    BAKED_MONSTER_MEAT,
    SMALL_HEALING_POTION,
    MEAT_SOUP,
    GRILLED_SKEWERS,
    HONEY_HAM,
    PIZZA,
    LOLLIPOP,
    MUSHROOM_SOUP,
    MUSHROOM_LASAGNA,
    MONSTER_SOUP,
    HEALING_POTION,
    WIND_POTION,
    BLESSING_POTION,
    BRIGHTENING_POTION,
    VITAL_POTION,
    ANTI_POISON,
    BANDAGE,
    // Equipment.
    TIER0_HELMET,
    TIER0_ARMOR,
    TIER0_SWORD,
    TIER0_SPEAR,
    TIER0_AXE,
    TIER1_HELMET,
    TIER1_ARMOR,
    TIER1_SWORD,
    TIER1_SPEAR,
    TIER1_AXE,
    TIER2_HELMET,
    TIER2_ARMOR,
    TIER2_SWORD,
    TIER2_SPEAR,
    TIER2_AXE,
    TIER3_HELMET,
    TIER3_ARMOR,
    TIER3_SWORD,
    TIER3_SPEAR,
    TIER3_AXE,
    TIER4_HELMET,
    TIER4_ARMOR,
    TIER4_SWORD,
    TIER4_SPEAR,
    TIER4_AXE,
    BEAR_HAT,
    GOLEM_ARMOR,
    BEHEMOTH_GAUNTLET,
    HYDRA_SCYTHE,
    TIER5_HELMET,
    TIER5_ARMOR,
    TIER5_SWORD,
    TIER5_SPEAR,
    TIER5_AXE,
    RAIN_COAT,
    WINTER_COAT,
    TORCH,
    // Lobby objects, gems and special entries.
    BACKPACK,
    COOKINGPOT,
    WORKBENCH,
    DIAMOND,
    OGRE_ITEM_PACK,
    reqTier,
}

/// <summary>Event-log types in the order of LocalData's 13 log slots, then NONE; names are prefs keys and sprite names.</summary>
public enum LOG_EVENT_TYPE
{
    FOREST_RANDOM1,
    WASTELAND_RANDOM1,
    SWAMP_RANDOM1,
    CAVE_RANDOM1,
    RUINS_RANDOM1,
    ROLAND_RANDOM1,
    FOREST_RANDOM2,
    WASTELAND_RANDOM2,
    RUINS_RANDOM2,
    COLLECT_FOOD,
    FOREST_RANDOM3,
    ROLAND_RANDOM2,
    RUINS_RANDOM3,
    NONE,
}

/// <summary>Whether a map round holds a fight.</summary>
public enum MAP_ROUND_STATE
{
    NO_BATTLE,
    BATTLE,
}

/// <summary>Places; ROBBY is 0 so bossIndex + 1 gives the boss map, and curMapState + 1 the next map.</summary>
public enum MAP_STATE
{
    ROBBY,
    FOREST,
    WASTE_LAND,
    SWAMP,
    CAVE,
    RUINS,
    ROLAND,
    FARM,
    NONE,
}

/// <summary>Top messages; the name is the messagesDic key.</summary>
public enum MESSAGE_STATE
{
    not_enough_grass,
    not_enough_log,
    not_enough_branch,
    not_enough_fur,
    not_enough_resources,
    not_enough_gem,
    not_enough_workbench_level,
    not_enough_cookpot_level,
    bag_is_full,
    repair_success,
    upgrade_success,
    backpack_upgrade,
    cookpot_upgrade,
    workbench_upgrade,
    you_died,
}

/// <summary>Monsters; indexes objMonsterArr. The forest gate admits kinds below DANGER_FOX, WOLF, BOSS_FENRIS as exploring grows.</summary>
public enum MONSTER_KIND
{
    RABBIT,
    SQUIRREL,
    DANGER_FOX,
    WOLF,
    MOLE,
    BOAR,
    BUFFALO,
    BOSS_FENRIS,
    SNAKE,
    BEETLE,
    SCORPION,
    FROG,
    MOSQUITO,
    FLY,
    BAT,
    SPIDER,
    SKELETON,
    IMP,
    ZOMBIE,
    SKELETON_WARRIOR,
    CURSED_ROLAND_GUARD,
    CURSED_ROLAND_MAGE,
    CURSED_ROLAND_WARRIOR,
    GHOST,
    BLOOD_WOLF,
    DARK_WOLF,
    BEAR,
    BEHEMOTH,
    HYDRA,
    GOLEM,
    OGRE,
    CURSED_ROLAND_KNIGHT,
    ALICE,
    DAISY,
    JACK,
    GOLDEN_DRAGON,
    GADGET,
    SULFUR,
    DEBUFF_TOMB,
}

/// <summary>Trader flags in bitmaskByNPC_TradeAble; position in Enum.GetValues equals the NPC_INDEX value.</summary>
public enum NPC_BITMASK
{
    NONE = 0,
    LION = 1,
    SCARECROW = 2,
    GOBLIN = 4,
    EXPLORER = 8,
}

/// <summary>Visiting NPCs; indexes NPC_visitAbleCount, saved as "current_npc" (0 = NONE).</summary>
public enum NPC_INDEX
{
    NONE,
    LION,
    SCARECROW,
    GOBLIN,
    EXPLORER,
    FARMER,
}

/// <summary>Values of LocalData.NPC_visitAbleCount entries.</summary>
public enum NPC_VISIT_COUNT_STATE
{
    LOCK = -1,
    UNVISITED = 0,
    VISITED = 1,
    UNUSED = 9,
}

/// <summary>Which panel the item buttons belong to.</summary>
public enum PANAL_STATE
{
    NONE,
    ON_CHARACTER_PANAL,
    ON_BACKPACK_PANAL,
    ON_COOKING_PANAL,
    ON_WORKBENCH_PANAL,
    ON_TRADE_PANAL,
}

/// <summary>Effects ParticleManager plays.</summary>
public enum PARTICLE
{
    ATTACK,
    HP_UP,
    MENTAL_UP,
    DEBUFF_DMG_DOWN,
    DEBUFF_DF_DOWN,
    DEBUFF_CRIT_DOWN,
    DEBUFF_LUCK_DOWN,
    DEBUFF_EVADE_DOWN,
    DEBUFF_ACC_DOWN,
    DEBUFF_BLEEDING,
    DEBUFF_BLEEDING_ONCE,
    DEBUFF_POISONING,
    DEBUFF_POISONING_ONCE,
}

/// <summary>Particle prefabs; indexes ParticleManager.pfParticleArr.</summary>
public enum PARTICLE_PART
{
    AURA,
    HEART,
    BRAIN,
    SLASH,
    BLOOD_PUDDLE,
    BLOOD_POP,
    POISON,
    BROKEN_SWORD,
    BROKEN_SHIELD,
    BROKEN_LUCK,
    CRIT_DOWN,
    BLEEDING,
    POISONING,
    CARTOON_FIGHT,
}

/// <summary>Where a particle is placed.</summary>
public enum PARTICLE_POS
{
    GROUND,
    GROUND_FRONT,
    MIDDLE_FRONT,
    TOP_FRONT,
    TOP_FRONT_ROTATE,
    POISON,
}

/// <summary>Rain force; LIGHT..STRONG index intervalOfWetFromRainForceArr {3, 6, 12}.</summary>
public enum RAIN_STATE
{
    LIGHT,
    MEDIUM,
    STRONG,
    NONE,
}

/// <summary>Lobby object an item is made at.</summary>
public enum ROBBY_OBJECT_INDEX
{
    COOKPOT,
    WORKBENCH,
}

/// <summary>Seasons 0..3; saved as "Season_State" and index seasonTimeDataList.</summary>
public enum SEASON_STATE
{
    SPRING,
    SUMMER,
    FALL,
    WINTER,
}

/// <summary>Setting flags in settingMaskValue (the default 8 is SOUND on).</summary>
public enum SETTING_TOGGLE_TYPE
{
    AO = 1,
    M_BLUR = 2,
    COLOR_GRADING = 4,
    SOUND = 8,
}

/// <summary>Loop clips; indexes loopClipArr: 0 fire, 1 heart, 2..14 ambience (StopOnlyEnviLoop), 16 mental.</summary>
public enum SOUND_LOOP
{
    FIRE,
    HEART,
    ROBBY_DAY,
    ROBBY_DAY_SUMMER,
    ROBBY_NIGHT,
    DEFAULT_DAY_WINTER,
    DEFAULT_NIGHT_WINTER,
    FOREST_DAY,
    FOREST_NIGHT,
    WASTELAND_DAY,
    WASTELAND_NIGHT,
    SWAMP_DAY,
    SWAMP_NIGHT,
    CAVE,
    CAVE_RAIN,
    MENU,
    MENTAL,
    ROBBY_BG,
    FOREST_BG,
    WASTELAND_BG,
    SWAMP_BG,
    CAVE_BG,
    RUINS_BG,
    ROLAND_BG,
    FARM_BG,
}

/// <summary>One-shot clips; indexes oneShotClipArr.</summary>
public enum SOUND_ONESHOT
{
    CLICK,
    CANCEL,
    SELECT,
    ITEM_CLICK,
    TUTORIAL_NEXT,
    ATTRIUBUTE_CLICK,
    ATTRIUBUTE_RESET_CLICK,
    OPEN_BACKPACK,
    OPEN_CAMPFIRE,
    OPEN_INFO,
    EVENT_LOG_OPEN,
    EVENT_LOG_CLOSE,
    MESSAGE,
    MESSAGE_01,
    SPEECH_BUBBLE,
    TITLE,
    GET_ITEM,
    DELETE,
    CHEST_OPEN,
    BUSH,
    SETUP,
    SAWING,
    EQUIPMENT_CREATE,
    UPGRADE,
    MAKE_FOOD,
    MAKE_BOWL_FOOD,
    MAKE_POTION,
    MAKE_BANDAGE,
    JOMT_BUY,
    HEAL_BY_MENTAL,
    BATTLE,
    ATTACK,
    MISS,
    DAMAGED,
    DEAD,
    MONSTER_DEAD,
    RAT_DEAD,
    BIRD_DEAD,
    RESULT,
    RAID,
    RAID_START,
    BOSS_APPEAR,
    BOSS_FIGHT_HORN,
    BOSS_BEAR_ATTACK,
    BOSS_BEHEMOTH_ATTACK,
    BOSS_HYDRA_ATTACK,
    BOSS_GOLEM_ATTACK,
    BOSS_OGRE_ATTACK,
    BOSS_CURSED_ROLAND_KNIGHT_ATTACK,
}

/// <summary>Where a speech bubble is placed.</summary>
public enum SPEECH_BUBBLE_POS_STATE
{
    BOSS,
}

/// <summary>Action a tool menu button performs.</summary>
public enum TOOL_MENU_TYPE
{
    MAKE,
    UPGRADE,
    TAKE,
    REMOVE,
    SET_UP,
}

/// <summary>Farm tools; 0..3 index ToolData.MaxGrowthTurn, ToolsManager.pfArr and the BASE menu buttons.</summary>
public enum TOOL_TYPE
{
    BEEHIVE,
    TRAP,
    DRYING_RACK,
    FARM,
    BASE,
    NONE,
}

/// <summary>Tutorial focus mask shapes; indexes MaskPanalManager.texMaskArr (no caller names one).</summary>
public enum TUTORIAL_FOCUS_MASK_TYPE
{
}

/// <summary>Tutorial topics; hero members are parsed from the upper-cased hero name, names are text keys.</summary>
public enum TUTORIAL_STATE
{
    NONE,
    ALICE,
    DAISY,
    JACK,
    CHARACTER,
    BACKPACK,
    WORKBENCH,
    COOKINGPOT,
    CAMPFIRE,
    UPGRADE,
    JOMT,
    TRADE,
}

/// <summary>Icon of the wet/cold UI.</summary>
public enum WET_UI_ICON_STATE
{
    WET,
    COLD,
}
