/*
 * Handles clicks on channel entries. PinDaoBtn runs only while the channel panel is inactive. It
 * copies the clicked entry's id and title and points the PinDaoLieBiao list at that channel. It
 * then swaps the home panel out for the channel panel at the home panel's spot, records the page
 * in ObjectStateCtrl and requests the list data. Last, it turns on the one tag toggle that matches
 * the title. PinDaoBiaoBtn switches channel from inside the open panel: it resets the list to page
 * 1 and requests data without moving any panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class PinDaoUI : MonoBehaviour
{
    public GameObject panal;
    public GameObject c_panel;
    public Vector3 star;
    public GameObject xiangqing;

    /// <summary>
    /// The local PinDao variable in both handlers shadows this static field, so neither handler
    /// writes to it.
    /// </summary>
    public static int pindao;
    public string id;
    public string title;

    public GameObject[] biaoqianBtn; 
    static Dictionary<string, int> df;

    //PinDao条目点击事件 弹出该频道的界面
    public void PinDaoBtn(GameObject thisUI)
    {
        // Clicks are ignored while the channel panel is showing. Otherwise star would be
        // overwritten with the far-off position the home panel was moved to.
        if (!panal.activeInHierarchy)
        {
            // The details view gets the clicked entry's id as well.
            xiangqing.GetComponent<JieMuJi>().id = thisUI.GetComponent<PinDao>().id;

            star = c_panel.transform.position;//缓存c_panel的初始位置
            //当前点击的按钮获得id值
            PinDao pindao = thisUI.GetComponent<PinDao>();
            
            id = pindao.id;
            title = pindao.title;

            //将该id值赋值给PinDaoLieBiao脚本，加载资源
            PinDaoLieBiao lieBiao = panal.GetComponent<PinDaoLieBiao>();
            lieBiao.channel_id = id;
            // isLoad is set before the panel is activated and before QingQiuShuJu runs.
            lieBiao.isLoad = true;

            //将首页界面移过其他界面
            Vector3 newposition_C_panel = new Vector3(10000, 10000, 0);
            // The home panel is moved far away at once. PinDaoXiao deactivates it only 0.5 s
            // later.
            c_panel.transform.position = newposition_C_panel;
            StartCoroutine(PinDaoXiao(c_panel));
            panal.SetActive(true);
            // The channel panel takes the spot the home panel held before it was moved.
            panal.transform.position = star;

            ObjectStateCtrl.Instance.SecondPage = new VideoInfo(id, title);

            lieBiao.QingQiuShuJu();          

            // Each known title turns on its own toggle and turns off every other one, so
            // biaoqianBtn needs at least five entries in this order. A title with no case leaves
            // all toggles as they were.
            switch (title)
            {
                case "美女":
                    biaoqianBtn[0].GetComponent<Toggle>().isOn = true;
                    for (int i = 0; i < biaoqianBtn.Length; i++)
                    {
                        if (i != 0)
                        {
                            biaoqianBtn[i].GetComponent<Toggle>().isOn = false;
                        }
                    }
                    break;
                case "运动":
                    biaoqianBtn[1].GetComponent<Toggle>().isOn = true;
                    for (int i = 0; i < biaoqianBtn.Length; i++)
                    {
                        if (i != 1)
                        {
                            biaoqianBtn[i].GetComponent<Toggle>().isOn = false;
                        }
                    }
                    break;
                case "占星公寓":
                    biaoqianBtn[2].GetComponent<Toggle>().isOn = true;
                    for (int i = 0; i < biaoqianBtn.Length; i++)
                    {
                        if (i != 2)
                        {
                            biaoqianBtn[i].GetComponent<Toggle>().isOn = false;
                        }
                    }
                    break;
                case "科技":
                    biaoqianBtn[3].GetComponent<Toggle>().isOn = true;
                    for (int i = 0; i < biaoqianBtn.Length; i++)
                    {
                        if (i != 3)
                        {
                            biaoqianBtn[i].GetComponent<Toggle>().isOn = false;
                        }
                    }
                    break;
                case "冒险":
                    biaoqianBtn[4].GetComponent<Toggle>().isOn = true;
                    for (int i = 0; i < biaoqianBtn.Length; i++)
                    {
                        if (i != 4)
                        {
                            biaoqianBtn[i].GetComponent<Toggle>().isOn = false;
                        }
                    }
                    break;
            }
        }
    }

    IEnumerator PinDaoXiao(GameObject pan)
    {
        yield return new WaitForSeconds(0.5f);

        pan.SetActive(false);
    }

    public void PinDaoBiaoBtn(GameObject thisUI)
    {
        // The details view is pointed at the newly chosen channel here too.
        xiangqing.GetComponent<JieMuJi>().id = thisUI.GetComponent<PinDao>().id;

        star = c_panel.transform.position;//缓存c_panel的初始位置
        //当前点击的按钮获得id值
        PinDao pindao = thisUI.GetComponent<PinDao>();

        id = pindao.id;
        title = pindao.title;

        PinDaoLieBiao lieBiao = panal.GetComponent<PinDaoLieBiao>();
        lieBiao.channel_id = id;
        // Paging restarts at 1 and the page label is rewritten before the new request.
        lieBiao.page = 1;
        lieBiao.pag.text = "第" + lieBiao.page + "页";
        // The saved second page follows the channel switch, so it matches what PinDaoBtn recorded
        // on the first entry.
        ObjectStateCtrl.Instance.SecondPage = new VideoInfo(id, title);
        lieBiao.QingQiuShuJu();
    }
}
