/*
 * Tracks three coin counts: runMoney earned in the current run, bankMoney saved between runs, and
 * totalMoney earned over all time. The last two are stored in PlayerPrefs and loaded in Awake. Run
 * money moves to the bank either at once or step by step in TransferMoneyCoroutine. Shop prices
 * are set with setPrice and then taken from the bank step by step in PayPriceCoroutine. Only
 * positive bank changes are added to totalMoney, so spending never lowers it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MoneyManager : MonoBehaviour
{
	
	static private MoneyManager moneyManagerInstance;
	public GameObject moneyPopup;
	public DisplayMoneyCount inGameMoneyCount;

	public int runMoney;
	public int bankMoney;
	public int totalMoney;
	private int goldIncrease;

	public DisplayBankCount inGameDisplayBankCount;
	public DisplayBankCount shopDisplayBankCount;

	public int priceToPay;

	//the singleton MoneyManager is instantiate on first use
	static public MoneyManager instance {
		get {
			if(moneyManagerInstance == null)
				moneyManagerInstance = FindObjectOfType<MoneyManager> ();
			return moneyManagerInstance;
		}
	}

	// Use this for initialization
	void Awake() {
		// A missing key reads as 0, as on first launch.
		bankMoney = PlayerPrefs.GetInt ("bankMoney",0);
		totalMoney = PlayerPrefs.GetInt ("totalMoney",0);

	}

	void displayMoneyPopup(int number){
		moneyPopup.GetComponent<moneyPopupScript> ().displayMoneyGain (number);
	}

	public void increaseRunMoney(int number){
		runMoney += number;
		displayMoneyPopup (number);
		inGameMoneyCount.displayInGameMoney (runMoney);
	}

	public void increaseBankMoney(int number){
		bankMoney += number;
		
		PlayerPrefs.SetInt ("bankMoney",bankMoney);
		// Payments pass negative amounts, so they lower bankMoney but leave totalMoney unchanged.
		if(number>0){
			increaseTotalMoney(number);
		}
		
		
	}
	public void increaseTotalMoney(int number){
		totalMoney += number;
		PlayerPrefs.SetInt ("totalMoney",totalMoney);
	}

	/// <summary>
	/// Finishes an animated transfer at once by banking whatever is left and stopping the coroutine
	/// by name; this works because the coroutine was started with its name as a string.
	/// </summary>
	public void transferRunToBankMoneyTotal(){
		increaseBankMoney (runMoney);
		runMoney = 0;
		inGameDisplayBankCount.playCloseAnim ();
		StopCoroutine ("TransferMoneyCoroutine");
	}

	public void transferRunToBankMoneyTotalNoAnim(){
		increaseBankMoney (runMoney);
		runMoney = 0;

	}

	public void startMoneyTransferCoroutine(){
		StartCoroutine("TransferMoneyCoroutine");
	}

	/// <summary>
	/// The step size depends on what is left, one step per frame. Example with 250: two steps of
	/// 100 bring it to 50, four steps of 10 bring it to 10, then ten steps of 1, for 16 frames. For
	/// a positive amount the step never exceeds what remains, so the count lands exactly on zero.
	/// </summary>
	IEnumerator TransferMoneyCoroutine(){
		while (runMoney != 0) {


			int moneyToWithdraw;

			if (runMoney <= 10) {
				moneyToWithdraw = 1;
			} else if (runMoney <= 100) {
				moneyToWithdraw = 10;
			} else if (runMoney <= 1000) {
				moneyToWithdraw = 100;
			} else if (runMoney <= 10000) {
				moneyToWithdraw = 1000;
			} else {
				moneyToWithdraw = 1000;
			}
			
			runMoney -= moneyToWithdraw;
			// Plays the bank counter's closing animation on the step that empties the run money.
			if (runMoney==0){
				inGameDisplayBankCount.playCloseAnim ();
			}
			increaseBankMoney (moneyToWithdraw);
			yield return null;
		}

	}

	public void startPayPriceCoroutine(){
		StartCoroutine("PayPriceCoroutine");
	}
	/// <summary>
	/// Uses the same stepping as the transfer, with an extra step of 10000 above 10000. Example
	/// with 1500: one step of 1000, then five steps of 100.
	/// </summary>
	IEnumerator PayPriceCoroutine(){
		
		while (priceToPay != 0) {
			int moneyToWithdraw;

			if (priceToPay <= 10) {
				moneyToWithdraw = 1;
			} else if (priceToPay <= 100) {
				moneyToWithdraw = 10;
			} else if (priceToPay <= 1000) {
				moneyToWithdraw = 100;
			} else if (priceToPay <= 10000) {
				moneyToWithdraw = 1000;
			} else if (priceToPay <= 100000) {
				moneyToWithdraw = 10000;
			} else {
				moneyToWithdraw = 10000;
			}
			
			priceToPay -= moneyToWithdraw;
			if (priceToPay==0){
				shopDisplayBankCount.playCloseAnim ();
			}
			
			increaseBankMoney (-moneyToWithdraw);
			yield return null;
		}
		
	}
	/// <summary>
	/// Must be called before startPayPriceCoroutine, because the coroutine counts priceToPay down
	/// to zero.
	/// </summary>
	public void setPrice(int price){

		priceToPay = price;
	}


	private void transferRunToBankMoney1(){
		increaseBankMoney (1);
		runMoney -- ;
	}
}
