/*
 * Lets the user take a model apart and put it back, either as one animation or step by step, and
 * inspect single parts. Public Hit methods, called from the UI, either play a whole-model clip or
 * set one of three mode flags. Update then casts a ray from the mouse each frame. In the two
 * manual modes, a click on the part whose BoxCollider is enabled plays that step's clip and hands
 * the enabled collider and flashing highlight on to the next part. In component view, a held click
 * highlights that part in a second model and fills an info panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class S01BaoJianSun : MonoBehaviour
{
    //记录滑动的方位坐标
    Vector2 mouseStartPos;
    Vector2 mouseEndPos;
    /// <summary>
    /// The animated model whose Animation component plays every Chai, Zhuang and BaoJianSun clip.
    /// It is shown in every mode except component view, where BaoJianSunT is shown instead.
    /// </summary>
    public GameObject baoJianSun;
    public GameObject BaoJianSunT;
    public GameObject camerView;

    /// <summary>
    /// Info-panel sprites for component view: sprite01 to sprite05 go with the hit names
    /// BJS01_TuiZu, BJS02_YaTiao01, BJS02_YaTiao02, BJS03_BianMoFuTi and BJS04_BianMoMuTi, in that
    /// order.
    /// </summary>
    public Sprite sprite01;

    /// <summary>
    /// Labels on the animated model. BiaoZhuF hides all of them, and BiaoZhuT shows all of them
    /// when the WaiterChai delay ends.
    /// </summary>
    public GameObject biaoZhu01;
    public GameObject biaoZhu02;
    public GameObject biaoZhu03;
    public GameObject biaoZhu04;
    public GameObject biaoZhu05;

    /// <summary>
    /// Each part's BoxCollider is enabled only while clicking it is a current step. Physics.Raycast
    /// does not hit a disabled collider, so this keeps the manual steps in order.
    /// </summary>
    public GameObject bJS01;
    public GameObject bJS02;
    public GameObject bJS03;
    public GameObject bJS04;
    public GameObject bJS05;

    /// <summary>
    /// Info marker shown while the left button is held in component view. Every Hit method except
    /// Hit05BuJian hides it.
    /// </summary>
    public GameObject zhiShiDian;

    /// <summary>
    /// Highlights paired by index with bJS01 to bJS05. In the manual modes a part flashes while it
    /// is a clickable step.
    /// </summary>
    public HighlightableObject bJSFlash01;
    public HighlightableObject bJSFlash02;
    public HighlightableObject bJSFlash03;
    public HighlightableObject bJSFlash04;
    public HighlightableObject bJSFlash05;

    /// <summary>
    /// Mode flags read by Update. Each of Hit01 to Hit05 sets all three, so at most one is true.
    /// All start false, so Update does nothing until a mode is chosen.
    /// </summary>
    bool isShouChai;
    bool isShouZhuang;
    bool isBuJian;

    //选择物体
    static Transform thing;

    public Image panelContent;
    public Text textName;

    public Sprite sprite02;
    public Sprite sprite03;
    public Sprite sprite04;
    public Sprite sprite05;

    public GameObject scrollBarValue;

    /// <summary>
    /// Parts of the second model (BaoJianSunT) that are recolored in component view: the picked one
    /// gets alpha 1 and the rest alpha 0.15, all in the same grey.
    /// </summary>
    public GameObject bJS01T;
    public GameObject bJS02T;
    public GameObject bJS03T;
    public GameObject bJS04T;
    public GameObject bJS05T;

    /// <summary>
    /// Labels on the second model. Component view shows only the one for the picked part, and
    /// Hit05BuJian hides all five.
    /// </summary>
    public GameObject biaoZhuT01;
    public GameObject biaoZhuT02;
    public GameObject biaoZhuT03;
    public GameObject biaoZhuT04;
    public GameObject biaoZhuT05;

    float distanceY = 3f;

		#region 程序运行周期函数
    void Start()
    {
        camerView.SetActive(true);
	}

    void Update()
    {
        // The ray is cast every frame whatever the mode or button state. Nothing below runs when
        // it hits no collider, so clicks on empty space are ignored.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            // Manual take-apart order: TuiZu first, then either YaTiao (bJS02 and bJS03 are
            // released together and either name finishes the step), then BianMoFuTi, then
            // BianMoMuTi.
            if(isShouChai)
            {
			    // Because hit was taken before these changes, enabling bJS02 and bJS03 here cannot
			    // trigger their step in the same frame; that needs a later click.
			    if (hit.collider.gameObject.name=="BJS01_TuiZu"&&Input.GetMouseButtonDown(0))
				{
				    bJS01.GetComponent<BoxCollider>().enabled =false;
                    bJSFlash01.FlashingOff();
                    baoJianSun.transform.GetComponent<Animation>().Play("Chai01");
                    bJS02.GetComponent<BoxCollider>().enabled =true;
                    bJSFlash02.FlashingOn(Color.clear,Color.blue,0.8f);
                    bJS03.GetComponent<BoxCollider>().enabled =true;
                    bJSFlash03.FlashingOn(Color.clear,Color.blue,0.8f);
				}
                else if( Input.GetMouseButtonDown(0) )
                {

                    if(hit.collider.gameObject.name=="BJS02_YaTiao01"
                        ||hit.collider.gameObject.name=="BJS02_YaTiao02")
                    {
                        bJS02.GetComponent<BoxCollider>().enabled =false;
                        bJSFlash02.FlashingOff();
                        bJS03.GetComponent<BoxCollider>().enabled =false;
                        bJSFlash03.FlashingOff();
                        baoJianSun.transform.GetComponent<Animation>().Play("Chai023");
                        bJS04.GetComponent<BoxCollider>().enabled =true;
                        bJSFlash04.FlashingOn(Color.clear,Color.blue,0.8f);
                    }

                    if(hit.collider.gameObject.name=="BJS03_BianMoFuTi")
                    {
                        bJS04.GetComponent<BoxCollider>().enabled =false;
                        bJSFlash04.FlashingOff();
                        baoJianSun.transform.GetComponent<Animation>().Play("Chai04");
                        bJS05.GetComponent<BoxCollider>().enabled =true;
                        bJSFlash05.FlashingOn(Color.clear,Color.blue,0.8f);
                    }

                    // Last take-apart step. Nothing is enabled afterwards, so further clicks do
                    // nothing until a Hit method resets the mode.
                    if( hit.collider.gameObject.name=="BJS04_BianMoMuTi")
                    {
                        bJS05.GetComponent<BoxCollider>().enabled =false;
                        bJSFlash05.FlashingOff();
                        baoJianSun.transform.GetComponent<Animation>().Play("Chai05");
                    }
                }

            }
            // Manual put-together runs the chain in reverse. Hit04Zhuang starts with only bJS05
            // enabled; then MuTi enables bJS04, FuTi enables bJS02 and bJS03, YaTiao enables
            // bJS01, and TuiZu ends with every collider off.
            if(isShouZhuang)
            {
                if( Input.GetMouseButtonDown(0))
                {
                    if(hit.collider.gameObject.name=="BJS04_BianMoMuTi")
                    {
                        bJSFlash05.FlashingOff();
                        bJS05.GetComponent<BoxCollider>().enabled =false;
                        baoJianSun.transform.GetComponent<Animation>().Play("Zhuang05");
                        bJS04.GetComponent<BoxCollider>().enabled =true;
                        bJSFlash04.FlashingOn(Color.clear,Color.blue,0.8f);
                    }

                    if(hit.collider.gameObject.name=="BJS03_BianMoFuTi")
                    {
                        bJSFlash04.FlashingOff();
                        bJS04.GetComponent<BoxCollider>().enabled =false;
                        baoJianSun.transform.GetComponent<Animation>().Play("Zhuang04");
                        bJS02.GetComponent<BoxCollider>().enabled =true;
                        bJS03.GetComponent<BoxCollider>().enabled =true;
                        bJSFlash02.FlashingOn(Color.clear, Color.blue, 0.8f);
                        bJSFlash03.FlashingOn(Color.clear,Color.blue,0.8f);
                    }

                    if(hit.collider.gameObject.name=="BJS02_YaTiao01"
                        ||hit.collider.gameObject.name=="BJS02_YaTiao02")
                    {
                        bJSFlash02.FlashingOff();
                        bJSFlash03.FlashingOff();
                        bJS02.GetComponent<BoxCollider>().enabled =false;
                        bJS03.GetComponent<BoxCollider>().enabled =false;
                        baoJianSun.transform.GetComponent<Animation>().Play("Zhuang023");
                        bJS01.GetComponent<BoxCollider>().enabled =true;
                        bJSFlash01.FlashingOn(Color.clear,Color.blue,0.8f);
                    }
                }


                if(hit.collider.gameObject.name=="BJS01_TuiZu" && Input.GetMouseButtonDown(0))
                {
                    bJSFlash01.FlashingOff();
                    baoJianSun.transform.GetComponent<Animation>().Play("Zhuang01");
                    bJS01.GetComponent<BoxCollider>().enabled =false;
                }
            }

            // Component view reacts to the held button, not a fresh press, so moving the held
            // mouse over parts switches the shown part frame by frame.
            if (isBuJian)
            {
				if(Input.GetMouseButton(0))
				{
					// Shown whenever the button is held over any collider, so Hit06CloseZhiShiDian
					// only keeps it hidden until the next held frame.
					zhiShiDian.SetActive (true);

				// Every branch follows one pattern: one bJS0xT goes opaque and the rest go to
				// alpha 0.15, only the matching biaoZhuT label is shown, and then the panel
				// sprite, name and height are set. For example, TuiZu gives a 360 by 600 panel,
				// YaTiao 360 by 850 and BianMo 360 by 658.
				if(hit.collider.gameObject.name=="BJS01_TuiZu")
                {
                        bJS01T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 1f);
                        bJS02T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
                        bJS03T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
                        bJS04T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
                        bJS05T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);

						biaoZhuT01.SetActive (true);
						biaoZhuT02.SetActive (false);
						biaoZhuT03.SetActive (false);
						biaoZhuT04.SetActive (false);
						biaoZhuT05.SetActive (false);


                    panelContent.sprite =sprite01;
					textName.text="腿足";
					panelContent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (360, 600);

                    // Reset after the sprite and size change, so each newly picked part is shown
                    // from the same scroll position rather than where the previous one was left.
                    scrollBarValue.GetComponent<Scrollbar>().value = 1;
                }


                if (hit.collider.gameObject.name=="BJS02_YaTiao01")
				{
					bJS02T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 1f);
					bJS01T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
					bJS03T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
					bJS04T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
					bJS05T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);

					biaoZhuT01.SetActive (false);
					biaoZhuT02.SetActive (true);
					biaoZhuT03.SetActive (false);
					biaoZhuT04.SetActive (false);
					biaoZhuT05.SetActive (false);

                    panelContent.sprite =sprite02;
					textName.text="牙条";
					panelContent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (360, 850);

                    scrollBarValue.GetComponent<Scrollbar>().value = 1;
                }

                else if (hit.collider.gameObject.name=="BJS02_YaTiao02")
				{
					bJS03T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 1f);
					bJS02T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
					bJS01T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
					bJS04T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
					bJS05T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);

					biaoZhuT01.SetActive (false);
					biaoZhuT02.SetActive (false);
					biaoZhuT03.SetActive (true);
					biaoZhuT04.SetActive (false);
					biaoZhuT05.SetActive (false);

                    panelContent.sprite =sprite03;
					textName.text="牙条";
					panelContent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (360, 850);

                    scrollBarValue.GetComponent<Scrollbar>().value = 1;
                }

				else if (hit.collider.gameObject.name=="BJS03_BianMoFuTi")
				{
					bJS04T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 1f);
					bJS02T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
					bJS03T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
					bJS01T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
					bJS05T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);

					biaoZhuT01.SetActive (false);
					biaoZhuT02.SetActive (false);
					biaoZhuT03.SetActive (false);
					biaoZhuT04.SetActive (true);
					biaoZhuT05.SetActive (false);

                    panelContent.sprite =sprite04;
					textName.text="边抹";
					panelContent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (360, 658);

                    scrollBarValue.GetComponent<Scrollbar>().value = 1;
                }

				else if (hit.collider.gameObject.name=="BJS04_BianMoMuTi")
				{
					bJS05T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 1f);
					bJS02T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
					bJS03T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
					bJS04T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);
					bJS01T.GetComponent<MeshRenderer>().material.color = new Color(0.58f, 0.58f, 0.58f, 0.15f);

					biaoZhuT01.SetActive (false);
					biaoZhuT02.SetActive (false);
					biaoZhuT03.SetActive (false);
					biaoZhuT04.SetActive (false);
					biaoZhuT05.SetActive (true);

                    panelContent.sprite =sprite05;
					textName.text="边抹";
					panelContent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (360, 658);

                    scrollBarValue.GetComponent<Scrollbar>().value = 1;
                }
				}
			}
		}

    }


    /// <summary>
    /// Automatic take-apart: plays the whole opening clip and shows the labels after 5.5 seconds.
    /// BiaoZhuF runs first and stops any pending WaiterChai, so pressing again restarts the delay
    /// instead of queueing a second one.
    /// </summary>
    public void Hit01Chai()
    {
        baoJianSun.SetActive(true);
        BaoJianSunT.SetActive(false);

        BiaoZhuF();
        isShouChai = false;
        isShouZhuang = false;
        isBuJian = false;
        baoJianSun.transform.GetComponent<Animation>().Play("BaoJianSun_Open");
        // Started by name so that StopCoroutine("WaiterChai") in the other methods can cancel it.
        StartCoroutine("WaiterChai");

        ColliderControlF();
        FlashClose();

        zhiShiDian.SetActive(false);
    }

    /// <summary>
    /// Label delay for Hit01Chai. It is cancelled if Hit01Chai, Hit02Zhuang, Hit03Chai or
    /// Hit04Zhuang runs within the 5.5 seconds, since each of them calls BiaoZhuF.
    /// </summary>
    IEnumerator WaiterChai()
    {
        yield return new WaitForSeconds(5.5f);
        BiaoZhuT();
    }

    /// <summary>
    /// Automatic put-together: plays the closing clip with the labels hidden, all part colliders
    /// and flashes off, and every mode flag false.
    /// </summary>
    public void Hit02Zhuang()
    {
        baoJianSun.SetActive(true);
        BaoJianSunT.SetActive(false);
        BiaoZhuF();
        isShouChai = false;
        isShouZhuang = false;
        isBuJian = false;
        baoJianSun.transform.GetComponent<Animation>().Play("BaoJianSun_Close");
        ColliderControlF();
        FlashClose();

        StopCoroutine("WaiterChai");

        zhiShiDian.SetActive(false);
    }

    /// <summary>
    /// Enters manual take-apart. ColliderControlF must run before bJS01 is enabled, so that only
    /// bJS01 can be hit and only it flashes.
    /// </summary>
    public void Hit03Chai()
    {
        baoJianSun.SetActive(true);
        BaoJianSunT.SetActive(false);

        ColliderControlF();

        isShouChai = true;
        isShouZhuang = false;
        isBuJian = false;

        bJS01.GetComponent<BoxCollider>().enabled = true;
        baoJianSun.transform.GetComponent<Animation>().Play("BaoJianSun_Closed");
        BiaoZhuF();

        bJSFlash01.FlashingOn(Color.clear,Color.blue,0.8f);
        bJSFlash02.FlashingOff();
        bJSFlash03.FlashingOff();
        bJSFlash04.FlashingOff();
        bJSFlash05.FlashingOff();

        StopCoroutine("WaiterChai");

        zhiShiDian.SetActive(false);
    }

    /// <summary>
    /// Enters manual put-together, mirroring Hit03Chai from the other end: only bJS05 is clickable
    /// and flashing.
    /// </summary>
    public void Hit04Zhuang()
    {
        baoJianSun.SetActive(true);
        BaoJianSunT.SetActive(false);

        ColliderControlF();
        isShouChai = false;
        isShouZhuang = true;
        isBuJian = false;
        baoJianSun.transform.GetComponent<Animation>().Play("BaoJianSun_Opend");
        BiaoZhuF();
        bJS05.GetComponent<BoxCollider>().enabled=true;

        bJSFlash01.FlashingOff();
        bJSFlash02.FlashingOff();
        bJSFlash03.FlashingOff();
        bJSFlash04.FlashingOff();
        bJSFlash05.FlashingOn(Color.clear,Color.blue, 0.8f);
        StopCoroutine("WaiterChai");

        zhiShiDian.SetActive(false);
    }

    /// <summary>
    /// Switches to component view: swaps the animated model for BaoJianSunT and hides every
    /// biaoZhuT label until Update picks a part. Colliders and flashes of the hidden model are left
    /// as they were.
    /// </summary>
    public void Hit05BuJian()
    {
        baoJianSun.SetActive(false);
        BaoJianSunT.SetActive(true);
        isShouChai = false;
        isShouZhuang = false;
        isBuJian = true;

        biaoZhuT01.SetActive (false);
		biaoZhuT02.SetActive (false);
		biaoZhuT03.SetActive (false);
		biaoZhuT04.SetActive (false);
		biaoZhuT05.SetActive (false);
    }
    void BiaoZhuT()
    {
        biaoZhu01.SetActive(true);
        biaoZhu02.SetActive(true);
        biaoZhu03.SetActive(true);
        biaoZhu04.SetActive(true);
        biaoZhu05.SetActive(true);
    }
    /// <summary>
    /// Also stops WaiterChai, so a pending delayed BiaoZhuT cannot show the labels again
    /// afterwards.
    /// </summary>
    void BiaoZhuF()
    {
        StopCoroutine("WaiterChai");
        biaoZhu01.SetActive(false);
        biaoZhu02.SetActive(false);
        biaoZhu03.SetActive(false);
        biaoZhu04.SetActive(false);
        biaoZhu05.SetActive(false);
    }

    void ColliderControlT()
    {
        bJS01.GetComponent<BoxCollider>().enabled = true;
        bJS02.GetComponent<BoxCollider>().enabled = true;
        bJS03.GetComponent<BoxCollider>().enabled = true;
        bJS04.GetComponent<BoxCollider>().enabled = true;
        bJS05.GetComponent<BoxCollider>().enabled = true;

    }

    void ColliderControlF()
    {
        bJS01.GetComponent<BoxCollider>().enabled = false;
        bJS02.GetComponent<BoxCollider>().enabled = false;
        bJS03.GetComponent<BoxCollider>().enabled = false;
        bJS04.GetComponent<BoxCollider>().enabled = false;
        bJS05.GetComponent<BoxCollider>().enabled = false;
    }

    void FlashClose()
    {
        bJSFlash01.FlashingOff();
        bJSFlash02.FlashingOff();
        bJSFlash03.FlashingOff();
        bJSFlash04.FlashingOff();
        bJSFlash05.FlashingOff();
    }
    /// <summary>
    /// Hides the info marker. Update shows it again while the left button stays held in component
    /// view.
    /// </summary>
    public void Hit06CloseZhiShiDian()
    {
        zhiShiDian.SetActive(false);
    }
		#endregion
}
