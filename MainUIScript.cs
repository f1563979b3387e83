/*
 * Main menu buttons: each click loads one furniture scene by its fixed name through SwitchScene,
 * replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainUIScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    #region 界面跳转
    public void ClickQuanYiBtn()
    {
        SwitchScene("01_QuanYi");
    }

    public void ClickGuanMaoYiBtn()
    {
        SwitchScene("02_GuanMaoYi");
    }

    public void ClickBaXianZhuo()
    {
        SwitchScene("04_BaXianZhuo");
    }

    public void ClickQiaoTouAn()
    {
        SwitchScene("03_QiaoTouAn");
    }

    public void ClickJiaZiChuang()
    {
        SwitchScene("07_JiaZiChuang");
    }

    public void ClickYuanJIaoGui()
    {
        SwitchScene("05_YuanJiaoGui");
    }

    public void ClickDingXiangGui()
    {
        SwitchScene("06_DingXiangGui");
    }
    #endregion
    /// <summary>
    /// LoadScene in its default single mode unloads the current scene; each name must be in the
    /// build's scene list or loading fails.
    /// </summary>
    private void SwitchScene(string str)
    {
        SceneManager.LoadScene(str);
    }

}
