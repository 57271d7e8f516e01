using System.Collections;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// A monster slot of MonsterManager (normal, raid or boss). It drops onto its spot when spawned,
/// lunges at the character on its turn and hides when it dies. curMonsterData is the battle copy
/// BattleManager lowers; the template in LocalData.monsterDataList keeps the max hp.
/// </summary>
public class Monster : MonoBehaviour
{
    [HideInInspector]
    public MonsterData curMonsterData = null;

    /// <summary>
    /// Height above its spot a monster drops from.
    /// </summary>
    public float dropHeight = 3f;
    public float dropTime = 0.5f;

    private Vector3 spawnPos;
    private bool isSpawned = false;
    private IEnumerator corAttack = null;

    /// <summary>
    /// Hidden until spawned. Awake also runs on the first spawn, when it must not hide it.
    /// </summary>
    void Awake()
    {
        if (!isSpawned)
        {
            gameObject.SetActive(false);
        }
    }

    public void SetMonsterData(MonsterData data)
    {
        curMonsterData = data.Clone();
    }

    public void Down(Vector3 pos)
    {
        DownByRaid(pos, 0f);
    }

    /// <summary>
    /// delay staggers the raid pack's landing.
    /// </summary>
    public void DownByRaid(Vector3 pos, float delay)
    {
        HOTween.Kill(TweenId());
        spawnPos = pos;
        isSpawned = true;

        transform.position = new Vector3(pos.x, pos.y + dropHeight, pos.z);
        gameObject.SetActive(true);

        HOTween.To(transform, dropTime, new TweenParms()
            .Prop("position", pos)
            .Delay(delay)
            .Ease(EaseType.EaseOutBounce)
            .Id(TweenId()));
    }

    /// <summary>
    /// The monster's hit: dmg hp (already reduced by defence), hunger and mental off the
    /// character, unless the character evaded or is already dead. The blow wears the equipped
    /// helmet and armour.
    /// </summary>
    public void AttackZeroStep(float dmg, int hunger, int mental, bool characterDead, bool bEvade)
    {
        if (characterDead)
        {
            return;
        }

        if (corAttack != null)
        {
            StopCoroutine(corAttack);
        }
        corAttack = CorAttack(dmg, hunger, mental, bEvade);
        StartCoroutine(corAttack);
    }

    /// <summary>
    /// Lunges halfway to the character, strikes, and returns to its spot.
    /// </summary>
    IEnumerator CorAttack(float dmg, int hunger, int mental, bool bEvade)
    {
        Vector3 target = Character.instance.transform.position;
        Vector3 halfway = new Vector3(
            (spawnPos.x + target.x) / 2f,
            spawnPos.y,
            (spawnPos.z + target.z) / 2f);

        HOTween.Kill(TweenId());
        HOTween.To(transform, 0.166f, new TweenParms()
            .Prop("position", halfway)
            .Ease(EaseType.EaseOutSine)
            .Id(TweenId()));
        yield return new WaitForSeconds(0.166f);

        if (bEvade)
        {
            AudioManager.instance.OneShot(SOUND_ONESHOT.MISS);
        }
        else
        {
            AudioManager.instance.OneShot(SOUND_ONESHOT.ATTACK);
            Character.instance.DemagedOneStep();
            GameManager.instance.UpdateEquipedHeadItemCondition();
            GameManager.instance.UpdateEquipedBodyItemCondition();
            GameManager.instance.UpdateCharacterState(-dmg, -hunger, -mental);
        }

        HOTween.To(transform, 0.333f, new TweenParms()
            .Prop("position", spawnPos)
            .Ease(EaseType.EaseOutSine)
            .Id(TweenId()));

        corAttack = null;
    }

    /// <summary>
    /// Leaves the field (the kill, the escape or the passed boss).
    /// </summary>
    public void Dead()
    {
        Hide();
    }

    /// <summary>
    /// Clears the slot after a game over.
    /// </summary>
    public void ResetForGameOver()
    {
        Hide();
        curMonsterData = null;
    }

    public void Print()
    {
        if (curMonsterData == null)
        {
            return;
        }

        Debug.Log("Monster " + curMonsterData.name + " hp=" + curMonsterData.hp + " dmg=" + curMonsterData.dmg + " mental=" + curMonsterData.mental);
    }

    private void Hide()
    {
        if (corAttack != null)
        {
            StopCoroutine(corAttack);
            corAttack = null;
        }

        HOTween.Kill(TweenId());
        gameObject.SetActive(false);
    }

    private string TweenId()
    {
        return "monster_" + name;
    }
}
