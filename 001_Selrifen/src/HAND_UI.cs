/*
 * Runs one player's 3×3 side of the board. 初始化 assigns coordinates to the nine cells and registers
 * them in the shared uiSys.CellsGird. PopDam shows a damage or heal number at the king, blinks the
 * HP animator and refreshes the HP bars; for damage it also plays a sound, drops stones and shakes
 * the king sprite. bang and whoo play sounds only on the non-left hand.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HAND_UI : MonoBehaviour
{
    /// <summary>
    /// 初始化 reads the first nine entries, so the array needs at least nine cells.
    /// </summary>
    public BattleCell[] CELLS = new BattleCell[9];//3×3 每个
    public bool LeftHand;
    public Transform 国王位置;

    public SpriteRenderer 国王UI;


    public Transform 拳头特效位置;

    public Transform[] 各横列特效位置;
    public Animator HP动画;
    public ParticleSystem 大石头掉落;
    public ParticleSystem 小石头掉落;
    int playerindex;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    internal void 初始化(int index)
    {
        playerindex = index;
        // lf is true when LeftHand matches whether this is player 0; then cells run left to right,
        // otherwise right to left.
        bool lf = LeftHand == (playerindex == 0);
        int x = lf ? 0 : 2;
        int y = 0;       
        // Cells are walked row by row. With lf false, CELLS[0..2] get x 2, 1, 0 at y 0, and
        // CELLS[3] wraps to x 2, y 1.
        for (int i = 0; i < 9; i++)
        {
            CELLS[i].初始化(playerindex, x, y);
            // The grid column is offset by playerindex * 3; for example, playerindex 1 maps local
            // x 0 to column 3.
            GameCenter.battleSystem.uiSys.CellsGird[x + playerindex * 3, y] = CELLS[i];
            if (lf)
            {
                x++;
                if (x > 2)
                {
                    x -= 3;
                    y++;
                }
            }
            else
            {
                x--;
                if (x < 0)
                {
                    x = 2;
                    y++;
                }
            }
        }
    }

    internal void 显示卡牌可用区域(BattleUI_HandCard 当前使用卡牌)
    {
        for (int i = 0; i < CELLS.Length; i++)
        {
            CELLS[i].显示卡牌可用区域(当前使用卡牌);
        }
    }


    internal void PopDam(int 攻击, float delay)
    {
        StartCoroutine(popdam(攻击, delay));
    }

    IEnumerator popdam(int 攻击, float delay)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);
        // A positive value uses the damage prefab and "-"; zero or less uses the heal prefab and
        // "+" with the absolute value, so -3 shows "+3".
        var go = Instantiate(攻击 > 0 ? GameCenter.battleSystem.uiSys.PcDamprefab : GameCenter.battleSystem.uiSys.PcHealprefab);
        var t = go.GetComponentInChildren<Text>();
        t.text = (攻击 > 0 ? "-" : "+") + System.Math.Abs(攻击);
        go.transform.SetParent(GameCenter.battleSystem.uiSys.公告位置);

        go.transform.position = 国王位置.position;
        go.transform.localScale = Vector3.one * 1.4f;

        HP动画.SetTrigger("blink");
        GameCenter.battleSystem.uiSys.更新玩家血条();
        // Zero counts as healing for the prefab and skips every hit effect below.
        if (攻击 > 0)
        {
            国王UI.color = Color.red;
            // Range(0, 2) with ints returns 0 or 1, so each impact sound has an even chance.
            int ran = UnityEngine.Random.Range(0, 2);
            if (ran < 1)
            {
                AudioPlayer.PlayUI("sound_eff_impact_crush");
            }
            else
            {
                AudioPlayer.PlayUI("sound_eff_impact_slash");

            }
            //掉落石头
            if (攻击 > 1)
            {
                // Large stones fall only for damage above 1, small stones on every hit. Clones of
                // the scene templates are activated and the templates themselves stay untouched.
                GameObject go1 = Instantiate(大石头掉落.gameObject, 大石头掉落.transform.position, 大石头掉落.transform.rotation);
                go1.transform.parent = 大石头掉落.transform.parent;
                go1.SetActive(true);
            }

            GameObject GO1 = Instantiate(小石头掉落.gameObject, 小石头掉落.transform.position, 小石头掉落.transform.rotation);
            GO1.transform.parent = 小石头掉落.transform.parent;
            GO1.SetActive(true);

            //国王UI位移效果
            Vector3 stpos = 国王UI.transform.localPosition;
            // The shake starts 2 units left per damage point, then flips sign and shrinks by 0.9
            // each frame until its length is 3 or less. Damage 1 gives offsets 2 and 1.8 only;
            // damage 5 starts at 10 and takes about a dozen frames.
            Vector3 dv = Vector3.left * 攻击 * 2;
            国王UI.transform.localPosition = stpos + dv;
            yield return 0;

            dv *= 0.9f;
            国王UI.transform.localPosition = stpos - dv;
            yield return 0;

            国王UI.color = Color.white;
            while (dv.sqrMagnitude > 9)
            {
                dv = -dv * 0.9f;
                国王UI.transform.localPosition = stpos - dv;
                yield return 0;
            }
            // The king always ends exactly at its start position.
            国王UI.transform.localPosition = stpos;

        }
    }

    public void bang()
    {
        if (LeftHand) return;
        AudioPlayer.PlayUI("拳头相撞2");
    }

    public void whoo()
    {
        if (LeftHand) return;
        AudioPlayer.PlayUI("MARTIAL_ARTS_Kick_Punch_RR2_mono");

    }
}
