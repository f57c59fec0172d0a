/*
 * A lazily created singleton that keeps a stack of snapshots of which children of a panel were
 * active, and restores the newest snapshot under the scene's Canvas. Each entry is keyed
 * "parentName/childName" so PopState can find the child again relative to Canvas. This works only
 * when the pushed panel is a direct child of Canvas. On restore, the first entry's parent is shown
 * again and recentred if it is a panel. Certain named pages then request their data again using
 * the SecondPage or ThirdPage ids kept here. PanelManager pushes on disable and pops on enable.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 用于缓存物体的显示状态
/// </summary>
public class ObjectStateCtrl
{
    private static ObjectStateCtrl instance = null;
    public static ObjectStateCtrl Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ObjectStateCtrl();
            }
            return instance;
        }

    }

    public VideoInfo SecondPage { get; set; }
    public VideoInfo ThirdPage { get; set; }

    private GameObject canvas;
    /// <summary>
    /// The last list is the top of the stack. Each pair holds a child's path and its activeSelf
    /// value.
    /// </summary>
    List<List<KeyValuePair<string, bool>>> childStateStack = new List<List<KeyValuePair<string, bool>>>();

    public bool IsEmpty()
    {
        return childStateStack.Count == 0;
    }
    /// <summary>
    /// 入栈
    /// </summary>
    public void PushState(GameObject parentObj)
    {
        if (null == parentObj)
        {
            return;
        }
        List<KeyValuePair<string, bool>> list = new List<KeyValuePair<string, bool>>();
        for (int i = 0; i < parentObj.transform.childCount; i++)
        {
            Transform transform = parentObj.transform.GetChild(i);
            bool active = transform.gameObject.activeSelf;
            // Example: a child "Item" under "Panel (1)" gets the key "Panel (1)/Item", which
            // PopState looks up under Canvas.
            string key = string.Format("{0}/{1}", parentObj.name, transform.gameObject.name);
            KeyValuePair<string, bool> keyValue = new KeyValuePair<string, bool>(key, active);
            list.Add(keyValue);
        }
        childStateStack.Add(list);
    }
	
    /// <summary>
    /// 出栈
    /// </summary>
    public void PopState()
    {
        GameObject canvasObj = GameObject.Find("Canvas");
        if (null == canvasObj)
        {
            Debug.LogError("canvasObj is not found!");
            return;
        }
        // With an empty stack popIndex is -1 and nothing is restored. The Canvas lookup above
        // still runs first.
        int popIndex = childStateStack.Count - 1;
        if (popIndex < 0)
        {
            return;
        }
        List<KeyValuePair<string, bool>> list = childStateStack[popIndex];
        // The snapshot is removed before it is applied, so children that cannot be found do not
        // keep it on the stack.
        childStateStack.RemoveAt(popIndex);
        if (null == list)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            string key = list[i].Key;
            Transform transform = canvasObj.transform.FindChild(key);
            if (null == transform)
            {
                Debug.LogError("key ----- " + key);
                continue;
            }
            bool active = list[i].Value;
			
			//判断该页是否缓存起来，把缓存页显示
            if (i == 0)
            {
                // This runs only when entry 0 is found. If that child is missing, the parent is
                // not reactivated or reloaded here.
                Transform parentTransform = transform.parent;
                parentTransform.gameObject.SetActive(true);
				
				string str = parentTransform.gameObject.name;
				if(str.StartsWith("Panel") || str.Equals("HuanCunYe")){//只有是panel面板才能设置title位置
				   parentTransform.localPosition = new Vector3(0, 0, 0);
				}
				//回退该页
				if(str.Equals("Panel (1)") && SecondPage != null)
				{
				   // Reloads the channel list for the stored second-page id. The page must carry a
				   // PinDaoLieBiao component.
				   PinDaoLieBiao p= parentTransform.GetComponent<PinDaoLieBiao>();
				   p.channel_id= SecondPage.id;
				   p.QingQiuShuJu();
				}
				if(str.Equals("Panel (2)") && ThirdPage !=null)
				{
				   XiangQing_Json xj= parentTransform.GetComponent<XiangQing_Json>();
				   xj.videoset_id=ThirdPage.id;
				   xj.QingQiuShuJu();
				}
				if(str.Equals("HuanCunYe"))
				{
				   HuanCun hc=parentTransform.GetComponent<HuanCun>();
				   hc.HuanCunYe();
				}
            }
            // The saved state is applied after the parent handling, so child 0 also gets its
            // recorded state.
            transform.gameObject.SetActive(active);
        }
    }
}
