/*
 * Clarity buttons for standard, high and ultra-high quality. Each one stores its level (0, 1, 2)
 * in ShiPinURL.qingxidu and asks the Android helper whether that URL is already cached. A
 * non-empty reply marks the video as cached, disables the cache button and selects the returned
 * value. Otherwise the network URL is selected.
 */
using UnityEngine;
using UnityEngine.UI;
public class QingXiDu : MonoBehaviour
{
	public Button huanBtn;
	public GameObject yihuancun;
	public GameObject weihuancun;
	
	public void BiaoBtn()
    {
		SwitchClarity (ShiPinURL.sd_url);
		ShiPinURL.qingxidu=0;
    }
	public void GaoBtn()
    {
		SwitchClarity (ShiPinURL.hd_url);
		ShiPinURL.qingxidu=1;
		
	}
	public void ChaoBtn()
    {
		SwitchClarity (ShiPinURL.uhd_url);
		ShiPinURL.qingxidu=2;
    }
	
	private void SwitchClarity(string url)
	{
	   string result=string.Empty;
	   AndroidJavaClass jc= new AndroidJavaClass("com.galrinex.vr.tools.UnityTools");		
       result =jc.CallStatic<string>("isLoading",url);
	   jc.Dispose();
	   if (result.Length > 0) 
		{
				weihuancun.SetActive (false);
				yihuancun.SetActive (true);
				huanBtn.enabled=false;
				ShiPinURL.xuanzhong_url=result;
		}
	   else
	   {
		        weihuancun.SetActive (true);
				yihuancun.SetActive (false);
				huanBtn.enabled=true;
				ShiPinURL.xuanzhong_url=url;
	   }
	
	}

	
}
