/*
 * Waits one second after Start, then activates bug1 through bug6 in order, so an unassigned field
 * stops the remaining activations.
 */
using System.Collections;
using UnityEngine;

public class uibug : MonoBehaviour
{
	private void Start()
	{
		base.StartCoroutine("UIshijian");
	}

	private IEnumerator UIshijian()
	{
		yield return new WaitForSeconds(1f);
		this.bug1.SetActive(true);
		this.bug2.SetActive(true);
		this.bug3.SetActive(true);
		this.bug4.SetActive(true);
		this.bug5.SetActive(true);
		this.bug6.SetActive(true);
		yield break;
	}

	public GameObject bug1;

	public GameObject bug2;

	public GameObject bug3;

	public GameObject bug4;

	public GameObject bug5;

	public GameObject bug6;
}
