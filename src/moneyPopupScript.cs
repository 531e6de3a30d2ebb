using UnityEngine;
using UnityEngine.UI;

public class moneyPopupScript : MonoBehaviour
{
	/// <summary>
	/// Shows the gain, for example "+10", and plays the popup; the flag is cleared after half a
	/// second so the next gain plays it again.
	/// </summary>
	public void displayMoneyGain(int money)
	{
		GetComponent<Text>().text = "+" + money;
		GetComponent<Animator>().SetBool("playAnim", true);
		Invoke("stopAnim", 0.5f);
	}

	void stopAnim()
	{
		GetComponent<Animator>().SetBool("playAnim", false);
	}
}
