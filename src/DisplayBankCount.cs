using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bank counter that opens and closes with its animator and shows the bank money as it changes.
/// </summary>
public class DisplayBankCount : MonoBehaviour
{
	void Update()
	{
		GetComponent<Text>().text = MoneyManager.instance.bankMoney.ToString();
	}

	public void playOpenAnim()
	{
		GetComponent<Animator>().SetBool("playAnim", true);
		GetComponent<Animator>().SetBool("stopAnim", false);
	}

	public void playCloseAnim()
	{
		GetComponent<Animator>().SetBool("playAnim", false);
		GetComponent<Animator>().SetBool("stopAnim", true);
	}
}
