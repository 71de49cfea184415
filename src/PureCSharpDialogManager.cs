/*
 * Runs the paged tutorial dialogue. Start resets the page, ChandeL picks a font and a built-in
 * array of pages from Option.Instance.GameLanguage, and the first page is shown. Each
 * OnNextButtonClick advances one page. Past the last page it calls Guidersachi.Instance.Skipguide,
 * which marks the guide done and hides it.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
using TMPro;
using UnityEngine.Localization;

public class PureCSharpDialogManager : MonoBehaviour
{
    [Header("UI 元件")]
    public TMP_Text dialogText;
    public TMP_FontAsset egFont;
    public TMP_FontAsset jpFont;
    public TMP_FontAsset zh_TWFont;

    private string[] currentDialogueLines;
    /// <summary>
    /// Position in currentDialogueLines. Only Start and OnNextButtonClick change it, and
    /// ShowCurrentDialogue reads it.
    /// </summary>
    private int currentIndex = 0;

    public string savedLocale;
    

    /// <summary>
    /// Set in Awake. Each Awake replaces it, so with several copies the last one to wake is used.
    /// </summary>
    public static PureCSharpDialogManager Instance { get; private set; }

    void Start()
    {

        currentIndex = 0;
        // Must run before ShowCurrentDialogue, because currentDialogueLines stays null until
        // ChandeL fills it, and the guard there would then show nothing.
        ChandeL();

        ShowCurrentDialogue();
    }
    public void ChandeL()
    {

        string savedLocale = PlayerPrefs.GetString("SelectedLocale", "en"); // 預設英文
        // Only the exact strings "zh-TW" and "ja-JP" are matched; any other value, including null,
        // falls through to English.
        if (Option.Instance.GameLanguage == "zh-TW")
        {
            // The font is swapped only when a matching asset is assigned; otherwise dialogText
            // keeps whatever font it already has.
            if (zh_TWFont != null)
                dialogText.font = zh_TWFont;

            // There are five pages here, six for Japanese and seven for English. Each "\r\n" +
            // "\r\n" pair puts a blank line between two paragraphs on one page.
            currentDialogueLines = new string[]
            {
                //1
           "感謝您遊玩Emotion Hunter的demo，我的名子叫幸，在正式版終將成為第二位可操控的角色，我來告訴你遊戲的操控方法。\r\n" +
            "\r\n" +
            "首先，按下空白鍵可以切換相機的追蹤方式。",
                //2
           "移動是用WASD，而滑鼠左鍵是攻擊，攻擊有方向，最後一擊可以擊退敵人。\r\n" +
            "\r\n" +
            "鎖定是用滑鼠右鍵。這棵櫻花樹也可以鎖定攻擊，也是這遊戲的存檔點，但是這裡是遊戲起點所以不能用，要重開的話可以按一下ESC，打下一顆就可以暫時保存進度了。",
                //3
           "鎖定時攻擊方向會自動朝向敵人，F可以瞬移到敵人前方，不過沒有鎖定的話是不能用的。\r\n" +
            "\r\n" +
            "R是遠程攻擊，按住右鍵可以指定瞄準位置，有鎖定敵人的話會自動射向敵人。",
                //4
           "站在地面時按下S加上滑鼠左鍵可以擊飛敵人，擊飛狀態敵人是不能攻擊的。也可以二段跳，不過在空中沒有左右移動的話沒辦法使用，按下Shift可以衝刺。\r\n" +
            "\r\n" +
            "這遊戲中有體力限制，需要體力的操作體力不夠就沒辦法使用，教程就到這邊結束了。",
                //5
           "前面有一個遠程攻擊的敵人，子彈是可以砍飛的，也有最終BOSS，嘗試打倒他通關吧，掰掰。"
            };
        }
        else if (Option.Instance.GameLanguage == "ja-JP")
        {
            if (jpFont != null)
                dialogText.font = jpFont;

            currentDialogueLines = new string[]
            {
               //1
           "ようこそEmotion Hunterの世界へ、ゲーム試作を遊んで頂いてありがとうございます。\r\n" +
            "\r\n" +
            "私はさち、正式版で操作できるキャラになります。ゲームについてのやり方を教えますよ。",
               //2
           "まずはスペースキーでカメラの追跡方法が変えますよ、動くにはWASDで操作するのだよ。\r\n" +
            "\r\n" +
            "攻撃はマウスの左クリック、左右向きがありますよ。終撃は敵を撃退できます、ロックオンは右クリックなの。",
              //3
           "この桜もロックオン攻撃できるよ、これはセーブポイントなの、ここはスタートだからリトライはESCを使ってね、次の桜なら使えますよ、攻撃すれば一時セーブができます。\r\n" +
            "\r\n" +
            "ロックオンしている場合、攻撃は自動的に敵に向けます、それにFで瞬間移動できます、Fはロックオンしていないと使えないよ。",
              //4
           "Rは遠距離攻撃、右クリック押しているまま、打つポイントは指定できます、ロックオンしている時は自動狙いになるよ。\r\n" +
            "\r\n" +
            "地面に居る時にSを押して左クリックすれば、敵を空中に打ち上げますよ、敵は空中にいる時に攻撃できないだよ。\r\n",
              //5
           "ジャンプは二段階ある、だが第二段階は左右の動きがないと使えない、Shiftでダッシュもできるよ。\r\n" +
            "\r\n" +
            "スタミナもあるからスタミナ切れには注意してね、それでチュートリアルが終わり。\r\n",
              //6
           "この先には遠距離攻撃の敵がいます、種を攻撃すれば跳ねられますよ。ラスボスもいます勝ちましょうね。バイバイ。\r\n"
            };
        }
        else
        {
            if (egFont != null)
                dialogText.font = egFont;

            currentDialogueLines = new string[]
            {
                //1
           "Welcome to the world of Emotion Hunter! Thank you so much for playing the demo.\r\n" +
            "\r\n" +
            "I’m Sachi. In the full version, I’ll be as the second controllable character! But for now, let me show you the ropes.",
                //2
           "First, you can use the space bar to change the camera tracking method.\r\n" +
            "\r\n" +
            "Just use WASD to move and Left-Click to attack. Your attacks go where you're facing, and the final blow will knock those baddies back!",
                //3
           "Right-Click to lock onto a target. See this cherry blossom tree? You can lock onto it too—it’s a Save Point! \r\n" +
            "\r\n" +
            "But here is start point you can hit next one to save your progress temporarily. If you want to restart press ESC.",
                //4
           "While locked on, your attacks will automatically face the enemy. \r\n" +
            "\r\n" +
            "You can also press F to blink right in front of them. Remember, this only works if you have a target locked!",
                //5
           "Press R for a ranged attack. You can hold Right-Click to aim manually, and if you're already locked onto a target, it’ll auto-aim for you!\r\n" +
            "\r\n" +
            "While on the ground, hold S + Left-Click to launch enemies into the air. Enemies can’t counterattack while they're airborne!\r\n",

                //6
           "You can double jump, but only if you have some sideways momentum in the air. Press Shift to dash. \r\n" +
            "\r\n" +
            "Keep an eye on your Stamina—if it runs out, you won't be able to perform these actions. And that’s the end of the tutorial!",

                //7
           "There’s a ranged enemy up ahead—you can swat their projectiles away with your blade. \r\n" +
            "\r\n" +
            "The final boss is waiting too. Give it your best shot and clear the stage! Bye-bye!"
            };
        }
    }


    public void OnNextButtonClick()
    {
        // Returns quietly when ChandeL has not filled the pages yet.
        if (currentDialogueLines == null || currentDialogueLines.Length == 0)
            return;

        // With the seven English pages, the index runs from 0 to 6, and a click at 6 ends the
        // guide instead of advancing.
        if (currentIndex < currentDialogueLines.Length - 1)
        {
            currentIndex++;
            ShowCurrentDialogue();
        }
        else
        {
            // currentIndex is not reset, so any further click calls Skipguide again.
            Guidersachi.Instance.Skipguide();
        }
    }

    private void ShowCurrentDialogue()
    {
        // The index check matters when ChandeL runs again with fewer pages. For example, switching
        // from seven English pages to five Chinese ones while on index 6 leaves the text
        // unchanged.
        if (dialogText != null && currentDialogueLines != null && currentIndex < currentDialogueLines.Length)
        {
            dialogText.text = currentDialogueLines[currentIndex];
        }
    }


    private void Awake()
    {

        Instance = this;


    }
}
