/*
 * Xia shows the assigned object and Guan hides it.
 */
using UnityEngine;

public class XiaLa : MonoBehaviour
{
    public GameObject obj;
    public void Xia() //下拉显示界面
    {
        obj.SetActive(true);
    }
    public void Guan() //关闭界面
    {
        obj.SetActive(false);
    }
}
