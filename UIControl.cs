/*
 * Button handlers for the menu UI: two info panels shown one at a time, fixed texts written into
 * them, and scene changes by scene name.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIControl : MonoBehaviour
{
    public GameObject panelXiTongJieShao;
    public GameObject panelHelp;

    public Text textXTJS;
    public Text textHelp;
    /// <summary>
    /// Opening one panel always closes the other, so these methods never show both together.
    /// </summary>
    public void HitOpenXTJS()
    {
        panelXiTongJieShao.SetActive(true);
        panelHelp.SetActive(false);
    }

    public void HitOpenHelp()
    {
        panelXiTongJieShao.SetActive(false);
        panelHelp.SetActive(true);
    }

    /// <summary>
    /// Closes only this panel and leaves the other as it is.
    /// </summary>
    public void HitXTJS()
    {
        panelXiTongJieShao.SetActive(false);
    }

    public void HitHelp()
    {
        panelHelp.SetActive(false);
    }

	/// <summary>
	/// Hit01MuDi to Hit05Version only overwrite text and do not open a panel.
	/// </summary>
	public void Hit01MuDi()
	{
        textXTJS.text= "通过三维交互的形式，充分展现榫卯的结构特性以及拆装顺序.......";
    }

    public void Hit02YiYi()
    {
		textXTJS.text= "通过对榫卯的拆装学习.......";
    }


	public void Hit03BuZhou()
	{
		textXTJS.text= "用鼠标点击红色闪光处，进行逐步拆除.......";
	}

	public void Hit04Help()
	{
        textHelp.text= "按下鼠标左键，移动鼠标，可以旋转模型，滚动鼠标中键，可以放大或缩小模型.......";
    }

	public void Hit05Version()
	{
        textHelp.text= "榫卯结构虚拟仿真实验Version1.0.......";
    }

	/// <summary>
	/// Application.LoadLevel loads a scene by name, which must be in the build's scene list.
	/// </summary>
	public void Hit00BackMain()
	{
        Application.LoadLevel("Main");
    }

    public void Hit01Exit()
    {
		Application.Quit ();
    }

    public void S01ChaJia()
    {
		Application.LoadLevel ("S01_BaoJianSun");
    }

	public void S02ChaJia()
	{
		Application.LoadLevel ("S02_ZhongJiao");
	}

	public void S03ChaJia()
	{
		Application.LoadLevel ("S03_TZi");
	}	

	public void S04ChaJia()
	{
		Application.LoadLevel ("S04_JiaTou");
	}

	public void S05CuanBian()
	{
		Application.LoadLevel ("S05_CuanBian");
	}

	public void S06CuanBian()
	{
		Application.LoadLevel ("S06_YanDaiWo");
	}

	public void S07CuanBian()
	{
		Application.LoadLevel ("S07_MenTou");
	}

	public void S08CuanBian()
	{
		Application.LoadLevel ("S08_ZouMaQiao");
	}

	public void S09CuanBian()
	{
		Application.LoadLevel ("S09_QiDing");
	}

	public void S10CuanBian()
	{
		Application.LoadLevel ("S10_ChaJian");
	}
}
