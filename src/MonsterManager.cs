/*
 * Positions pooled monster objects that already exist in the scene instead of creating new ones: a
 * single normal monster, a group of raid monsters, or a boss. Each spawn method looks up the
 * MonsterData whose name matches the requested kind in LocalData.monsterDataList and passes it to
 * the slot's Monster component. It then calls Down or DownByRaid to place the monster. Normal and
 * boss slots are chosen by the enum's integer value, and raid slots by their position in the
 * requested list. objCurrentMonster holds the latest single or boss spawn and is cleared by a raid
 * spawn, while the Reset methods call ResetForGameOver on the pooled objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterManager : MonoBehaviour
{
    /// <summary>
    /// Pool of normal monsters indexed by the integer value of MONSTER_KIND, so the Inspector order
    /// has to follow that enum; CreateMonster reuses the same object each time a kind is requested,
    /// so one monster of a given kind can be out at a time.
    /// </summary>
    public GameObject[] objMonsterArr;

    /// <summary>
    /// Raid slots used by position: the i-th kind passed to CreateRaidMonster goes into
    /// objRaidMonsterArr[i] and is placed at posRaidMonsterArr[i], so both arrays need at least as
    /// many entries as the longest raid list.
    /// </summary>
    public GameObject[] objRaidMonsterArr;
    /// <summary>
    /// Boss pool indexed by the integer value of GIANT_MONSTER_KIND, in the same way objMonsterArr
    /// follows MONSTER_KIND.
    /// </summary>
    public GameObject[] objBossMonsterArr;
    /// <summary>
    /// Look per raid variant, matched by position in mhRaidMonsterArr and matRaidMonsterArr: index
    /// 0 is applied for WOLF, 1 for BLOOD_WOLF and 2 for DARK_WOLF.
    /// </summary>
    public Mesh[] mhRaidMonsterArr;
    public Material[] matRaidMonsterArr;
    public Transform[] posRaidMonsterArr;
    public Transform[] lookPosRaidMonsterArr;
    public Transform[] UI_PosRaidMonsterArr;

    /// <summary>
    /// Last monster placed by CreateMonster or CreateBossMonster; CreateRaidMonster sets it to null
    /// for each raid monster it places, so after a raid it points at no monster.
    /// </summary>
    [HideInInspector]
    public GameObject objCurrentMonster;
    public int raidMonsterCnt;

    /// <summary>
    /// Static handle set in Awake; it stays null until this component has woken, and if more than
    /// one MonsterManager wakes, the last one to do so is kept.
    /// </summary>
    public static MonsterManager instance = null;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Game-over reset for every pooled object: all normal monsters, then all raid monsters, then
    /// the bosses through ResetByBossMonster. Each array element must carry a Monster component,
    /// since the GetComponent result is used directly.
    /// </summary>
    public void Reset()
    {
        for (var i = 0; i < objMonsterArr.Length; ++i)
        {
            objMonsterArr[i].GetComponent<Monster>().ResetForGameOver();
        }
        for (var i = 0; i < objRaidMonsterArr.Length; ++i)
        {
            objRaidMonsterArr[i].GetComponent<Monster>().ResetForGameOver();
        }
        ResetByBossMonster();
    }

    /// <summary>
    /// Resets the boss pool on its own, so callers can clear bosses without touching normal or raid
    /// monsters.
    /// </summary>
    public void ResetByBossMonster()
    {
        for (var i = 0; i < objBossMonsterArr.Length; ++i)
        {
            objBossMonsterArr[i].GetComponent<Monster>().ResetForGameOver();
        }
    }

    /// <summary>
    /// Each case searches LocalData.monsterDataList for the entry whose name equals the lowercase
    /// kind name and applies it to the pooled object at objMonsterArr[(int)monsterKind]. After the
    /// switch, whatever the kind, the object is dropped at pos, stored as objCurrentMonster,
    /// printed and returned. A kind with no case here, or with no matching data entry, is still
    /// placed and returned but keeps whatever MonsterData it was last given.
    /// </summary>
    public GameObject CreateMonster(MONSTER_KIND monsterKind, Vector3 pos)
    {
        switch (monsterKind)
        {
            case MONSTER_KIND.RABBIT:
                // ForEach visits the whole list rather than stopping at the first hit, so if two
                // entries share a name, SetMonsterData runs once for each, in list order.
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("rabbit"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.SQUIRREL:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("squirrel"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.WOLF:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("wolf"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;

            case MONSTER_KIND.MOLE:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("mole"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.BOAR:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("boar"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.BUFFALO:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("buffalo"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.SNAKE:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("snake"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.BEETLE:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("beetle"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.SCORPION:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("scorpion"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.FROG:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("frog"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.MOSQUITO:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("mosquito"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.FLY:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("fly"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.BAT:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("bat"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.SPIDER:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("spider"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.SKELETON:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("skeleton"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.IMP:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("imp"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.ZOMBIE:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("zombie"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.SKELETON_WARRIOR:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("skeleton_warrior"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.CURSED_ROLAND_GUARD:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("cursed_roland_guard"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.CURSED_ROLAND_MAGE:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("cursed_roland_mage"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.CURSED_ROLAND_WARRIOR:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("cursed_roland_warrior"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case MONSTER_KIND.GHOST:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("ghost"))
                    {
                        objMonsterArr[(int)monsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });

                break;
        }
        // Placement comes after the data switch so that Down acts on the monster once the newly
        // found MonsterData has been applied.
        objMonsterArr[(int)monsterKind].GetComponent<Monster>().Down(pos);
        objCurrentMonster = objMonsterArr[(int)monsterKind];
        objMonsterArr[(int)monsterKind].GetComponent<Monster>().Print();

        return objCurrentMonster;
    }
    /// <summary>
    /// Fills raid slots in list order: for list index i, the wolf variant's data, grandchild mesh
    /// and material are written into objRaidMonsterArr[i], which is then dropped at
    /// posRaidMonsterArr[i]. Only WOLF, BLOOD_WOLF and DARK_WOLF are handled; any other kind leaves
    /// slot i untouched and adds nothing, so the returned list can be shorter than monsterKindList
    /// and its indices need not match the slots.
    /// </summary>
    public List<GameObject> CreateRaidMonster(List<MONSTER_KIND> monsterKindList, int count)
    {
        // Shared across all iterations: if a variant's name is missing from monsterDataList, the
        // slot gets the data found for an earlier entry, or this empty MonsterData when it is the
        // first.
        MonsterData tmpMonsterData = new MonsterData();
        List<GameObject> resultList = new List<GameObject>();
        for (int i = 0; i < monsterKindList.Count; ++i)
        {
            switch (monsterKindList[i])
            {
                case MONSTER_KIND.WOLF:
                    LocalData.monsterDataList.ForEach(value =>
                    {
                        if (value.name.Equals("wolf"))
                        {
                            tmpMonsterData = value;
                        }
                    });

                    // The visible model sits on the first child's first child, so each raid root
                    // needs that two-level hierarchy with a MeshFilter and MeshRenderer on the
                    // grandchild.
                    objRaidMonsterArr[i].transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = mhRaidMonsterArr[0];
                    objRaidMonsterArr[i].transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>().material = matRaidMonsterArr[0];
                    objRaidMonsterArr[i].GetComponent<Monster>().SetMonsterData(tmpMonsterData);
                    // DownByRaid receives 0.2 times the slot index, so slots 0, 1 and 2 get 0, 0.2
                    // and 0.4 for that argument.
                    objRaidMonsterArr[i].GetComponent<Monster>().DownByRaid(posRaidMonsterArr[i].position, i*0.2f);
                    objCurrentMonster = null;
                    resultList.Add(objRaidMonsterArr[i]);
                    break; 
                case MONSTER_KIND.BLOOD_WOLF:
                    LocalData.monsterDataList.ForEach(value =>
                    {
                        if (value.name.Equals("blood_wolf"))
                        {
                            tmpMonsterData = value;
                        }
                    });

                    objRaidMonsterArr[i].transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = mhRaidMonsterArr[1];
                    objRaidMonsterArr[i].transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>().material = matRaidMonsterArr[1];
                    objRaidMonsterArr[i].GetComponent<Monster>().SetMonsterData(tmpMonsterData);
                    objRaidMonsterArr[i].GetComponent<Monster>().DownByRaid(posRaidMonsterArr[i].position, i * 0.2f);
                    objCurrentMonster = null;
                    resultList.Add(objRaidMonsterArr[i]);
                    break;
                case MONSTER_KIND.DARK_WOLF:
                    LocalData.monsterDataList.ForEach(value =>
                    {
                        if (value.name.Equals("dark_wolf"))
                        {
                            tmpMonsterData = value;
                        }
                    });

                    objRaidMonsterArr[i].transform.GetChild(0).GetChild(0).GetComponent<MeshFilter>().mesh = mhRaidMonsterArr[2];
                    objRaidMonsterArr[i].transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>().material = matRaidMonsterArr[2];
                    objRaidMonsterArr[i].GetComponent<Monster>().SetMonsterData(tmpMonsterData);
                    objRaidMonsterArr[i].GetComponent<Monster>().DownByRaid(posRaidMonsterArr[i].position, i * 0.2f);
                    objCurrentMonster = null;
                    resultList.Add(objRaidMonsterArr[i]);
                    break;
            }
        }
        return resultList;
    }

    /// <summary>
    /// Boss counterpart of CreateMonster: the name lookup fills
    /// objBossMonsterArr[(int)giantMonsterKind], then the boss is dropped at pos, becomes
    /// objCurrentMonster, is printed and returned. As with normal monsters, a missing data entry
    /// leaves the boss with its previous MonsterData, and duplicate names are applied in list
    /// order.
    /// </summary>
    public GameObject CreateBossMonster(GIANT_MONSTER_KIND giantMonsterKind, Vector3 pos)
    {
        switch (giantMonsterKind)
        {
            case GIANT_MONSTER_KIND.BEAR:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("bear"))
                    {
                        objBossMonsterArr[(int)giantMonsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case GIANT_MONSTER_KIND.BEHEMOTH:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("behemoth"))
                    {
                        objBossMonsterArr[(int)giantMonsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case GIANT_MONSTER_KIND.HYDRA:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("hydra"))
                    {
                        objBossMonsterArr[(int)giantMonsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case GIANT_MONSTER_KIND.GOLEM:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("golem"))
                    {
                        objBossMonsterArr[(int)giantMonsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case GIANT_MONSTER_KIND.OGRE:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("ogre"))
                    {
                        objBossMonsterArr[(int)giantMonsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
            case GIANT_MONSTER_KIND.CURSED_ROLAND_KNIGHT:
                LocalData.monsterDataList.ForEach(value =>
                {
                    if (value.name.Equals("cursed_roland_knight"))
                    {
                        objBossMonsterArr[(int)giantMonsterKind].GetComponent<Monster>().SetMonsterData(value);
                    }
                });
                break;
        }
        objBossMonsterArr[(int)giantMonsterKind].GetComponent<Monster>().Down(pos);
        objCurrentMonster = objBossMonsterArr[(int)giantMonsterKind];
        objBossMonsterArr[(int)giantMonsterKind].GetComponent<Monster>().Print();

        return objCurrentMonster;
    }
}
