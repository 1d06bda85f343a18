/*
 * Runs a set of credit pages shown one at a time. Start numbers each CreditIconButton in list
 * order, so each button's number matches its position in the list. NextItem and BackItem hide the
 * current page and show its neighbour, wrapping at both ends. Back closes the dialog. Each button
 * reports its number back through SetIndex, and the pop-dialog flag also turns the black backdrop
 * on or off.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreditController : MonoBehaviour {

	public List<CreditIconButton> contents;
	public GameObject blackBack;

	private bool isPopDialog;
	private int index;

	// Use this for initialization
	void Start () {
		int number = 0;
		blackBack.SetActive (false);	
		foreach (CreditIconButton iconButton in contents) {
			iconButton.number = number;
			number ++;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Back(){
		// This call must stay before SetIsPopDialog(false): each button's ContentSetActive sets
		// the dialog flag back to true, so in the other order the backdrop would stay visible.
		SetDialogActive (false);
		SetIsPopDialog (false);
	}

	/// <summary>
	/// Wraps forward. With 3 pages at index 2, the index becomes 3, which equals Count, so it
	/// resets to 0.
	/// </summary>
	public void NextItem(){
		contents [index].ContentSetActive (false);
		index ++;
		if (index == contents.Count)
			index = 0;
		contents [index].ContentSetActive (true);
	}

	public void BackItem(){
		contents [index].ContentSetActive (false);
		index --;
		// Wraps backward. At index 0 the decrement gives -1, so the index becomes the last page,
		// Count - 1.
		if (index == -1)
			index = contents.Count - 1;
		contents [index].ContentSetActive (true);
	}

	public void SetIndex(int index){
		this.index = index;
	}

	public void SetIsPopDialog(bool isPop){
		isPopDialog = isPop;
		blackBack.SetActive (isPopDialog);
	}

	public bool GetIsPopDialog(){
		return isPopDialog;
	}

	public void SetDialogActive(bool isActive = false){
		foreach (CreditIconButton button in contents) {
			button.ContentSetActive (isActive);
		}
	}
}
