/*
 * Static flags shared across panels; huancun picks the cache panel's return target.
 */
using UnityEngine;

public class FanBtnPanDuan  {
	public static bool huancun=false;//进入缓存页面是true，否则是false
	public static bool xiangqing=false;//进入详情页面是true，否则是false
	public static bool	native=false;
}
