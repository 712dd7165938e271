/*
 * Starts in-app billing on enable. A click reads an integer from the meiyuan label, shows obj1 and
 * asks AndroidPurchases to buy the matching product: 1, 3, 4 and 8 pick money products, and 0
 * picks resurrection. Each enable and each click stores 0 under "zhifuchenggonghuiing".
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButtonzhifu2 : MonoBehaviour
{
	private void OnEnable()
	{
		AndroidPurchases.StartInAppBilling();
		UIButtonzhifu2.zhifuchenggonghuiing = 0;
		PlayerPrefs.SetInt("zhifuchenggonghuiing", UIButtonzhifu2.zhifuchenggonghuiing);
	}

	private void OnClick()
	{
		if (base.enabled && this.trigger == UIButtonzhifu2.Trigger.OnClick)
		{
			UIButtonzhifu2.meiyuan1 = PlayerPrefs.GetInt("meiyuan1", 0);
			// int.Parse throws on non-numeric label text, and the value just loaded from
			// preferences is overwritten.
			UIButtonzhifu2.meiyuan1 = int.Parse(this.meiyuan.text);
			UIButtonzhifu2.zhifuchenggonghuiing = 0;
			PlayerPrefs.SetInt("zhifuchenggonghuiing", UIButtonzhifu2.zhifuchenggonghuiing);
			if (UIButtonzhifu2.meiyuan1 == 1)
			{
				this.obj1.SetActiveRecursively(true);
				AndroidPurchases.PurchaseItem("chariot_money_1");
				return;
			}
			if (UIButtonzhifu2.meiyuan1 == 3)
			{
				this.obj1.SetActiveRecursively(true);
				AndroidPurchases.PurchaseItem("chariot_money_3");
				return;
			}
			if (UIButtonzhifu2.meiyuan1 == 4)
			{
				this.obj1.SetActiveRecursively(true);
				AndroidPurchases.PurchaseItem("chariot_money_4");
				return;
			}
			if (UIButtonzhifu2.meiyuan1 == 8)
			{
				this.obj1.SetActiveRecursively(true);
				AndroidPurchases.PurchaseItem("chariot_money_8");
				return;
			}
			// Any value other than 0, 1, 3, 4 or 8 shows nothing and buys nothing.
			if (UIButtonzhifu2.meiyuan1 == 0)
			{
				this.obj1.SetActiveRecursively(true);
				AndroidPurchases.PurchaseItem("chariot_resurrection");
			}
		}
	}

	/// <summary>
	/// Calls the static Java PurchaseItem method through JNI with the product id.
	/// </summary>
	private void PurchaseItem(string productID)
	{
		Debug.Log("ANDROID - PurchaseItem");
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.platoevolved.inappbilling.UnityAndroidInterface");
		androidJavaClass.CallStatic("PurchaseItem", new object[]
		{
			productID
		});
	}

	/// <summary>
	/// Centres a GUILayout area of the given size on screen; EndPage closes it.
	/// </summary>
	private void BeginPage(float width, float height)
	{
		GUILayout.BeginArea(new Rect((Screen.width - width) / 2f, (Screen.height - height) / 2f, width, height));
	}

	private void EndPage()
	{
		GUILayout.EndArea();
	}

	public static int zhifuchenggonghuiing;

	public GameObject obj1;

	public static int meiyuan1;

	public UILabel meiyuan;

	public UIButtonzhifu2.Trigger trigger;

	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease
	}
}
