/*
 * Runs the intro and help panels of each furniture scene. Start stores the active scene name and
 * hides both panels, and each button fills a panel's Text from a switch on that name. The two
 * panel buttons show one panel and hide the other, while the sub-page buttons only rewrite text in
 * whichever panel is open. The back button loads the main scene, or quits when already in the main
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class JiaJuUIContr : MonoBehaviour {
    //系统介绍界面
    [SerializeField]
    private GameObject panelXiTongJieShao;
    //帮助界面
    [SerializeField]
    private GameObject panelHelp;
    //系统介绍界面文本
    [SerializeField]
    private Text textXTJS;
    //帮助界面文本
    [SerializeField]
    private Text textHelp;
    /// <summary>
    /// Read once in Start. Every switch below keys on it, and a scene whose name matches no case
    /// leaves the panel text unchanged.
    /// </summary>
    private string sceneName;

    private void Start () {
        sceneName = SceneManager.GetActiveScene().name;
        Debug.Log(sceneName);
        // Both panels start hidden, whatever their state in the saved scene.
        panelXiTongJieShao.SetActive(false);
        panelHelp.SetActive(false);
    }

    private void Update () {

    }

    /// <summary>
    /// 关闭各种提示界面点击关闭按钮事件
    /// </summary>
    public void ClickBtnClose() {
        // One close handler serves both panels, hiding each one whether or not it is open.
        panelXiTongJieShao.SetActive(false);
        panelHelp.SetActive(false);
    }

    /// <summary>
    /// 系统介绍按钮点击事件
    /// </summary>
    public void ClickBtn_XTJS() {
        panelXiTongJieShao.SetActive(true);
        panelHelp.SetActive(false);

        // The text is chosen by scene name, and only the furniture name differs between cases. The
        // default case keeps whatever text the panel already had.
        switch (sceneName) {
            case "0_MainScene":
                textXTJS.text = "通过三维交互的形式，充分展现传统家具的结构特性以及拆装顺序.......";
                break;
            case "01_QuanYi":
                textXTJS.text = "通过三维交互的形式，充分展现圈椅的结构特性以及拆装顺序.......";
                break;
            case "02_GuanMaoYi":
                textXTJS.text = "通过三维交互的形式，充分展现管帽椅的结构特性以及拆装顺序.......";
                break;
            case "03_QiaoTouAn":
                textXTJS.text = "通过三维交互的形式，充分展现翘头案的结构特性以及拆装顺序.......";
                break;
            case "04_BaXianZhuo":
                textXTJS.text = "通过三维交互的形式，充分展现八仙桌的结构特性以及拆装顺序.......";
                break;
            case "05_YuanJiaoGui":
                textXTJS.text = "通过三维交互的形式，充分展现圆角柜的结构特性以及拆装顺序.......";
                break;
            case "06_DingXiangGui":
                textXTJS.text = "通过三维交互的形式，充分展现顶箱柜的结构特性以及拆装顺序.......";
                break;
            case "07_JiaZiChuang":
                textXTJS.text = "通过三维交互的形式，充分展现架子床的结构特性以及拆装顺序.......";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 系统介绍界面：实验目的点击按钮
    /// </summary>
    public void ClickBtn_XTJS_SYYY() {
        // Rewrites the intro text without touching panel visibility, so it has a visible effect
        // only while the intro panel is shown. It sets the same text as ClickBtn_XTJS, which
        // restores that page after the SYBZ page.
        switch (sceneName) {
            case "0_MainScene":
                textXTJS.text = "通过三维交互的形式，充分展现传统家具的结构特性以及拆装顺序.......";
                break;
            case "01_QuanYi":
                textXTJS.text = "通过三维交互的形式，充分展现圈椅的结构特性以及拆装顺序.......";
                break;
            case "02_GuanMaoYi":
                textXTJS.text = "通过三维交互的形式，充分展现管帽椅的结构特性以及拆装顺序.......";
                break;
            case "03_QiaoTouAn":
                textXTJS.text = "通过三维交互的形式，充分展现翘头案的结构特性以及拆装顺序.......";
                break;
            case "04_BaXianZhuo":
                textXTJS.text = "通过三维交互的形式，充分展现八仙桌的结构特性以及拆装顺序.......";
                break;
            case "05_YuanJiaoGui":
                textXTJS.text = "通过三维交互的形式，充分展现圆角柜的结构特性以及拆装顺序.......";
                break;
            case "06_DingXiangGui":
                textXTJS.text = "通过三维交互的形式，充分展现顶箱柜的结构特性以及拆装顺序.......";
                break;
            case "07_JiaZiChuang":
                textXTJS.text = "通过三维交互的形式，充分展现架子床的结构特性以及拆装顺序.......";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 系统介绍界面：使用与执行点击按钮
    /// </summary>
    public void ClickBtn_XTJS_SYBZ() {
        // Same switch shape as above; every case sets the same instruction, apart from the number
        // of trailing dots.
        switch (sceneName) {
            case "0_MainScene":
                textXTJS.text = "用鼠标点击红色闪光处，进行逐步拆除........";
                break;
            case "01_QuanYi":
                textXTJS.text = "用鼠标点击红色闪光处，进行逐步拆除........";
                break;
            case "02_GuanMaoYi":
                textXTJS.text = "用鼠标点击红色闪光处，进行逐步拆除.......";
                break;
            case "03_QiaoTouAn":
                textXTJS.text = "用鼠标点击红色闪光处，进行逐步拆除.......";
                break;
            case "04_BaXianZhuo":
                textXTJS.text = "用鼠标点击红色闪光处，进行逐步拆除.......";
                break;
            case "05_YuanJiaoGui":
                textXTJS.text = "用鼠标点击红色闪光处，进行逐步拆除......";
                break;
            case "06_DingXiangGui":
                textXTJS.text = "用鼠标点击红色闪光处，进行逐步拆除......";
                break;
            case "07_JiaZiChuang":
                textXTJS.text = "用鼠标点击红色闪光处，进行逐步拆除......";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 帮助按钮点击事件
    /// </summary>
    public void ClickBtn_Help() {
        // Opening help hides the intro panel, so only one panel shows at a time.
        panelXiTongJieShao.SetActive(false);
        panelHelp.SetActive(true);

        switch (sceneName) {
            case "0_MainScene":
                textHelp.text = "按下鼠标右键，移动鼠标，可以旋转物体，滑动鼠标中键放大和缩小物体。.......";
                break;
            case "01_QuanYi":
                textHelp.text = "按下鼠标右键，移动鼠标，可以旋转物体，滑动鼠标中键放大和缩小物体。.......";
                break;
            case "02_GuanMaoYi":
                textHelp.text = "按下鼠标右键，移动鼠标，可以旋转物体，滑动鼠标中键放大和缩小物体。.......";
                break;
            case "03_QiaoTouAn":
                textHelp.text = "按下鼠标右键，移动鼠标，可以旋转物体，滑动鼠标中键放大和缩小物体。.......";
                break;
            case "04_BaXianZhuo":
                textHelp.text = "按下鼠标右键，移动鼠标，可以旋转物体，滑动鼠标中键放大和缩小物体。.......";
                break;
            case "05_YuanJiaoGui":
                textHelp.text = "按下鼠标右键，移动鼠标，可以旋转物体，滑动鼠标中键放大和缩小物体。.......";
                break;
            case "06_DingXiangGui":
                textHelp.text = "按下鼠标右键，移动鼠标，可以旋转物体，滑动鼠标中键放大和缩小物体。.......";
                break;
            case "07_JiaZiChuang":
                textHelp.text = "按下鼠标右键，移动鼠标，可以旋转物体，滑动鼠标中键放大和缩小物体。.......";
                break;
            default:
                break;
        }


    }

    /// <summary>
    /// 帮助界面：版本点击事件
    /// </summary>
    public void ClickBtn_Help_Version() {
        // Like the SYYY handler, this changes only the help text, giving each scene a title with
        // its own furniture name.
        switch (sceneName) {
            case "0_MainScene":
                textHelp.text = "传统家具结构虚拟仿真实验Version1.0.......";
                break;
            case "01_QuanYi":
                textHelp.text = "圈椅结构虚拟仿真实验Version1.0.......";
                break;
            case "02_GuanMaoYi":
                textHelp.text = "官帽椅结构虚拟仿真实验Version1.0.......";
                break;
            case "03_QiaoTouAn":
                textHelp.text = "翘头案结构虚拟仿真实验Version1.0.......";
                break;
            case "04_BaXianZhuo":
                textHelp.text = "八仙桌结构虚拟仿真实验Version1.0.......";
                break;
            case "05_YuanJiaoGui":
                textHelp.text = "圆角柜结构虚拟仿真实验Version1.0.......";
                break;
            case "06_DingXiangGui":
                textHelp.text = "顶箱柜结构虚拟仿真实验Version1.0.......";
                break;
            case "07_JiaZiChuang":
                textHelp.text = "架子床结构虚拟仿真实验Version1.0.......";
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// 返回主场景与退出方法
    /// </summary>
    public void ClickBtn_Back() {
        // LoadScene in single mode takes effect at the end of the frame, so the Find below still
        // searches the objects loaded now.
        if (sceneName != "0_MainScene") {
            SceneManager.LoadScene("0_MainScene");
            // GameObject.Find returns only active objects, so this hides an object named Ceshi
            // only if it is currently active. The second Find repeats the lookup.
            if (GameObject.Find("Ceshi") != null) {
                GameObject.Find("Ceshi").SetActive(false);
            }
        } else {
            // Application.Quit has no effect in the Unity editor, so this branch only closes a
            // built player.
            Application.Quit();
        }
    }
    
    /// <summary>
    /// 加载习题测试
    /// </summary>
    public void XiTiCeShi() {
        // Loads the scene named CeShi in single mode, replacing the current scene.
        SceneManager.LoadScene("CeShi");
    }
}
