/*
 * Writes fixed values to static fields and PlayerPrefs when OnClick runs, choosing them by the
 * anniu object's name. Buttons named Button1 or Button2 set vunguanggaoleixing to 1 and guanggao
 * to 5. A button named fuhuoguanggao sets vunguanggaoleixing to 2, then calls vunguanggao to set
 * guanggao to 5.
 */
using UnityEngine;

public class vunanniu : MonoBehaviour
{

	public static int guanggao;
    
    /// <summary> Which event should activate the button. </summary>
	public Trigger trigger = Trigger.OnClick;
    public GameObject anniu;
    public static int vunguanggaoleixing;
    void OnClick()
    {
        // Acts only while the component is enabled and trigger is OnClick; any other Trigger value
        // makes clicks do nothing.
        if (enabled && trigger == Trigger.OnClick)
        {
            if (anniu.name == "Button1"|| anniu.name == "Button2")
            {
                vunguanggaoleixing = PlayerPrefs.GetInt("vunguanggaoleixing", 0);
                vunguanggaoleixing = 1;
                PlayerPrefs.SetInt("vunguanggaoleixing", vunguanggaoleixing);
                guanggao = PlayerPrefs.GetInt("guanggao", 0);
                guanggao = 5;
                PlayerPrefs.SetInt("guanggao", guanggao);
            }
			else if (anniu.name == "fuhuoguanggao")
			{
				vunguanggaoleixing = PlayerPrefs.GetInt("vunguanggaoleixing", 0);
				vunguanggaoleixing = 2;
				PlayerPrefs.SetInt("vunguanggaoleixing", vunguanggaoleixing);

				vunguanggao();
			}
        }
        
    }
	void vunguanggao()
	{
		guanggao = PlayerPrefs.GetInt("guanggao", 0);
		guanggao = 5;
		PlayerPrefs.SetInt("guanggao", guanggao);

	}

	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
}
