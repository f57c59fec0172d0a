/*
 * Handles going back between three panels, p_panel, c_panel and b_panel, when Escape is pressed.
 * Start saves p_panel's position. Going back moves the target panel to that position and shows it.
 * The panel being left is moved off-screen at once and deactivated half a second later.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_Test : MonoBehaviour
{
    public Image aaa;
    public List<Image> img;
    public GameObject p_panel;
    public GameObject c_panel;
    public GameObject b_panel;
	public Vector3 star;
    // Use this for initialization
    void Start()
    {
		star=p_panel.transform.position;
    }
    // Update is called once per frame
    void Update()
    {
        // Nothing happens while p_panel is showing. When exactly one of c_panel or b_panel is
        // showing, the matching back method runs.
        if (Input.GetKeyDown(KeyCode.Escape)&&!p_panel.activeInHierarchy)
        {
			if(c_panel.activeInHierarchy&&!b_panel.activeInHierarchy)
			{

				UI_PanelFan();

			}else if(!c_panel.activeInHierarchy&&b_panel.activeInHierarchy)
			{
				UI_Panel1Fan();
			}

        }
    }
    public void  UI_PanelFan()/////////////////////////平道返回「Canvas/Panel/Panel 」/////////////////////////
    {
		
        if (!p_panel.activeInHierarchy)
        {
			
			// Moving the panel to (10000, 10000) takes it out of view at once, while PinDaoXiao
			// deactivates it later.
			Vector3 pv=new Vector3(10000,10000,0);
			p_panel.transform.position=star;
			StartCoroutine(PinDaoXiao(c_panel));
			c_panel.transform.position=pv;
			p_panel.SetActive(true);
        }
		
    }


    public void  UI_Panel1Fan()/////////////////////////详情返回「Canvas/Panel_2」/////////////////////////
    {
		Vector3 bv=new Vector3(10000,10000,0);
		// This flag chooses the return target. When true, the code goes back to c_panel and
		// reloads it from ObjectStateCtrl's SecondPage, which must be set. When false, it goes
		// back to p_panel.
		if(FanBtnPanDuan.xiangqing)////////////xiangQing
		{
			if(!c_panel.activeInHierarchy)
			{
				c_panel.transform.position=star;
				c_panel.SetActive(true);
				b_panel.transform.position=bv;
				StartCoroutine(PinDaoXiao(b_panel));
				PinDaoLieBiao p= c_panel.GetComponent<PinDaoLieBiao>();
				p.channel_id= ObjectStateCtrl.Instance.SecondPage.id;
				p.QingQiuShuJu();
			}


		}else                    /////////////////pinDao
		{
			if(!p_panel.activeInHierarchy)
			{
				p_panel.transform.position=star;
				p_panel.SetActive(true);
				b_panel.transform.position=bv;
				StartCoroutine(PinDaoXiao(b_panel));
			}

		}
			



    }

	IEnumerator PinDaoXiao(GameObject pan)
	{
		yield return new WaitForSeconds(0.5f);
		pan.SetActive(false);
	}
    
}
