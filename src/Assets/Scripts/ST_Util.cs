/*
 * Static helpers for sprite layouts: bounds merging, z-only show/hide, a name search through the
 * hierarchy, and builders that clone Parent and fill it with one ChildObj clone per character or
 * digit. Each builder first places the clones relative to ChildObj's position, then calls
 * GetMaxBounds on the new parent to shift the row into place.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class ST_Util : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Starts from a zero-size box at g's position, so the result always contains that point even
	/// when g has no renderers, then grows it over every child renderer's world bounds.
	/// </summary>
	public static Bounds GetMaxBounds(GameObject g, bool includeInactive = false) 
	{
		Bounds b = new Bounds(g.transform.position, Vector3.zero);
		Renderer[] rList = g.GetComponentsInChildren<Renderer>(includeInactive);
		foreach (Renderer r in rList)
		{
			b.Encapsulate(r.bounds);
		}
		return b;
	}
	
	/// <summary>
	/// Starts from the first renderer, so g needs at least one renderer, or rList[0] throws; the
	/// result spans x and y only.
	/// </summary>
	public static Bounds GetRenderBounds(GameObject g, bool includeInactive = false) 
	{
		Renderer[] rList = g.GetComponentsInChildren<Renderer>(includeInactive);
		Bounds b = rList[0].bounds; 
		for (int i=1; i<rList.Length; i++)
		{
			b = GetMaxBounds(b, rList[i]);
		}
		return b;
	}
	
	/// <summary>
	/// Merges in x and y and flattens z to 0. Example: b over x 0..2 and r over x 1..5 give centre
	/// x 3, size x 5.
	/// </summary>
	private static Bounds GetMaxBounds(Bounds b, Renderer r)
	{
		Bounds b1 = r.bounds;
		Vector3 min = new Vector3(Mathf.Min(b.min.x, b1.min.x), Mathf.Min (b.min.y, b1.min.y), 0f);
		Vector3 max = new Vector3(Mathf.Max(b.max.x, b1.max.x), Mathf.Max (b.max.y, b1.max.y), 0f);
		b.center = new Vector3((min.x + max.x) / 2f, (min.y + max.y) / 2f, 0f);
		b.size = new Vector3((max.x - min.x), (max.y - min.y), 0f);
		return b;
	}

	/// <summary>
	/// Only z changes, so ShowObject and HideObject toggle an object without moving it in x or y.
	/// </summary>
	public static void ShowObject(GameObject obj)
	{
		Vector3 pos = obj.transform.position;
		pos.z = 0f;
		obj.transform.position = pos;
	}
	
	public static void HideObject(GameObject obj)
	{
		Vector3 pos = obj.transform.position;
		pos.z = -50f;
		obj.transform.position = pos;
	}

	/// <summary>
	/// Depth-first, testing parent before its children in order, so the first match in that order
	/// wins; returns null if nothing in the subtree has exactly that name.
	/// </summary>
	public static GameObject FindDescendantObject(GameObject parent, string name)
	{
		if (parent.name.Equals(name))
		{
			return parent;
		}
		foreach (Transform child in parent.transform)
		{
			GameObject obj = FindDescendantObject(child.gameObject, name);
			if (obj != null)
				return obj;
		}
		return null;
	}

	/// <summary>
	/// Letters are laid left to right from ChildObj's x. c tints them (white when null), OffX adds
	/// spacing and OffY shifts them vertically; bTwoRows breaks the word at its first space.
	/// </summary>
	public static GameObject MakeWord(GameObject Parent, GameObject ChildObj, string Word, Sprite[] LetterSpriteList, Color? c = null, float OffX = 0f, float OffY = 0f, bool bTwoRows = false)
	{
		GameObject NewParent = (GameObject)GameObject.Instantiate(Parent);
		float beginX = ChildObj.transform.position.x;
		Vector3 TempPos = ChildObj.transform.position;
		float prevWidth = 0f;
		List<GameObject> myList = new List<GameObject>();
		
		for (int i = 0; i < Word.Length; i++)
		{
			GameObject letter = (GameObject)GameObject.Instantiate(ChildObj);
			int LetterSpriteIdx;

			// Uppercase maps to 0-25 and lowercase to 26-51 through the last two branches ('C'
			// gives 2, 'c' gives 28), and the listed punctuation maps to 52-59.
			if (Word[i] == ' ') 			LetterSpriteIdx = 52;
			else if (Word[i] == '-')		LetterSpriteIdx = 53;
			else if (Word[i] == '\'')		LetterSpriteIdx = 54;
			else if (Word[i] == '?')		LetterSpriteIdx = 55;
			else if (Word[i] == '.')		LetterSpriteIdx = 56;
			else if (Word[i] == ',')		LetterSpriteIdx = 57;
			else if (Word[i] == '_')		LetterSpriteIdx = 58;
			else if (Word[i] == 'é')		LetterSpriteIdx = 59;
			else if (Word[i] < 'a')		LetterSpriteIdx = Word[i] - 'A';
			else						LetterSpriteIdx = Word[i] - 'a' + 26;
			
			
			letter.GetComponent<SpriteRenderer>().sprite = LetterSpriteList[LetterSpriteIdx];
			float width = letter.GetComponent<SpriteRenderer>().bounds.size.x;
			letter.GetComponent<SpriteRenderer>().color = (c != null) ? c.Value : Color.white;
			// Each letter starts one full previous width plus OffX after the one before. With
			// widths 1 and 0.8 and OffX 0.1, they start at beginX and beginX + 1.1.
			if (i > 0)
			{
				beginX += prevWidth + OffX;
			}
			TempPos.x = beginX;
			letter.transform.localPosition = new Vector3(TempPos.x, TempPos.y + OffY, 0f);
			prevWidth = width;

			// With worldPositionStays false, the position above is kept relative to NewParent.
			// Children are added in myList order, so the child index matches the list index.
			letter.transform.SetParent(NewParent.transform, false);
			myList.Add(letter);
		}

		if (bTwoRows)
		{
			int spaceIdx = Word.IndexOf(" ");
			if (spaceIdx != -1)
			{
				// remove the space letter
				myList.RemoveAt(spaceIdx);
				// The space is still child spaceIdx after RemoveAt. Detaching it before Destroy
				// keeps it out of the GetMaxBounds calls below, because Destroy only takes effect
				// later in the frame.
				GameObject spaceObj = NewParent.transform.GetChild(spaceIdx).gameObject;
				spaceObj.transform.SetParent(null);
				Destroy(spaceObj);

				// A space at either end leaves one row empty, and then firstRow[0] or secondRow[0]
				// throws.
				List<GameObject> firstRow = new List<GameObject>();
				for (int i = 0; i < spaceIdx; i++)
				{
					firstRow.Add(myList[i]);
				}
				Bounds firstBounds = firstRow[0].GetComponent<Renderer>().bounds;
				Bounds lastBounds = firstRow[firstRow.Count - 1].GetComponent<Renderer>().bounds;
				float firstHalfWidth = (lastBounds.center.x + lastBounds.size.x / 2f - (firstBounds.center.x - firstBounds.size.x / 2f)) / 2f;

				List<GameObject> secondRow = new List<GameObject>();
				for (int i = spaceIdx; i < myList.Count; i++)
				{
					secondRow.Add(myList[i]);
				}
				firstBounds = secondRow[0].GetComponent<Renderer>().bounds;
				lastBounds = secondRow[secondRow.Count - 1].GetComponent<Renderer>().bounds;
				float secondHalfWidth = (lastBounds.center.x + lastBounds.size.x / 2f - (firstBounds.center.x - firstBounds.size.x / 2f)) / 2f;

				// move the second row under the first one
				float offsetX = secondRow[0].transform.localPosition.x - firstRow[0].transform.localPosition.x;
				// This is the height of all letters while still on one row; offsetX lines up the
				// first letters of both rows.
				float offsetY = GetMaxBounds(NewParent).size.y;
				foreach (GameObject letter in secondRow)
				{
					Vector3 pos = letter.transform.localPosition;
					pos.x -= offsetX;
					pos.y -= offsetY;
					letter.transform.localPosition = pos;
				}

				// center the shorter row
				if (secondHalfWidth > firstHalfWidth)
				{
					float diff = secondHalfWidth - firstHalfWidth;
					foreach (GameObject letter in firstRow)
					{
						Vector3 pos = letter.transform.position;
						pos.x += diff;
						letter.transform.position = pos;
					}
				}
				else
				{
					float diff = firstHalfWidth - secondHalfWidth;
					foreach (GameObject letter in secondRow)
					{
						Vector3 pos = letter.transform.position;
						pos.x += diff;
						letter.transform.position = pos;
					}
				}
			}
		}

		// Centres the whole group on the starting x; the bounds also contain NewParent's own
		// position as a point.
		float halfWidth = GetMaxBounds(NewParent).size.x / 2f;
		foreach (GameObject letter in myList)
		{
			Vector3 pos = letter.transform.localPosition;
			pos.x -= halfWidth;
			letter.transform.localPosition = pos;
		}

		return NewParent;
	}

	/// <summary>
	/// Digits come from val % 10, least significant first, each placed left of the previous one.
	/// The do-while runs at least once, so 0 yields one digit. For 305, myList holds 5, 0, 3.
	/// </summary>
	public static GameObject MakeNumber(GameObject Parent, GameObject ChildObj, 
	                                    int Value, Sprite[] DigitalSpriteList, Color? c = null, float OffX = 0f, float OffY = 0f)
	{
		int val = Value;
		
		GameObject NewParent = (GameObject)GameObject.Instantiate(Parent);
		int right;
		int left = 0;
		int idx = 0;
		float beginX = ChildObj.transform.position.x;
		Vector3 TempPos = ChildObj.transform.position;
		float prevWidth = 0f;
		List<GameObject> myList = new List<GameObject>();

		do
		{
			left = val / 10;
			right = val % 10;
			GameObject digital = (GameObject)GameObject.Instantiate(ChildObj);
			digital.GetComponent<SpriteRenderer>().sprite = DigitalSpriteList[right];
			val = left;
			float width = digital.GetComponent<SpriteRenderer>().bounds.size.x;
			digital.GetComponent<SpriteRenderer>().color = (c != null) ? c.Value : Color.white;
			if (idx > 0)
			{
				// Centres are half of each width apart, so the digits touch; OffX shifts every
				// digit equally.
				beginX -= (prevWidth / 2f + width / 2f);
			}
			TempPos.x = beginX;
			digital.transform.localPosition = new Vector3(TempPos.x + OffX, TempPos.y + OffY, 0f);
			prevWidth = width;
			
			digital.transform.SetParent(NewParent.transform, false);
			myList.Add(digital);
			idx++;
		}
		while (left > 0); 

		// Half the total width minus half the units digit's width; adding it moves the group right
		// so it is about centred.
		float selfWidth = GetMaxBounds(NewParent).size.x/2f-myList[0].GetComponent<SpriteRenderer>().bounds.size.x / 2f;
		foreach (GameObject obj in myList)
		{
			Vector3 pos = obj.transform.localPosition;
			pos.x += selfWidth;
			obj.transform.localPosition = pos;
		}
		
		return NewParent;
	}

	/// <summary>
	/// Lays out the absolute value as MakeNumber does, then always puts LetterSpriteList[53], the
	/// sprite MakeWord uses for '-', left of the highest digit.
	/// </summary>
	public static GameObject MakeNegativeNumber(GameObject Parent, GameObject ChildObj, 
	                                    int Value, Sprite[] DigitalSpriteList, Sprite[] LetterSpriteList, Color? c = null, float OffX = 0f, float OffY = 0f)
	{
		int val = Mathf.Abs(Value);
		
		GameObject NewParent = (GameObject)GameObject.Instantiate(Parent);
		int right;
		int left = 0;
		int idx = 0;
		float beginX = ChildObj.transform.position.x;
		Vector3 TempPos = ChildObj.transform.position;
		float prevWidth = 0f;
		float width = 0f;
		List<GameObject> myList = new List<GameObject>();

		do
		{
			right = val % 10;
			left = val / 10;
			GameObject digital = (GameObject)GameObject.Instantiate(ChildObj);
			digital.GetComponent<SpriteRenderer>().sprite = DigitalSpriteList[right];
			val = left;
			width = digital.GetComponent<SpriteRenderer>().bounds.size.x;
			digital.GetComponent<SpriteRenderer>().color = (c != null) ? c.Value : Color.white;
			if (idx > 0)
			{
				beginX -= (prevWidth / 2f + width / 2f);
			}
			TempPos.x = beginX;
			digital.transform.localPosition = new Vector3(TempPos.x + OffX, TempPos.y + OffY, 0f);
			prevWidth = width;
			
			digital.transform.SetParent(NewParent.transform, false);
			myList.Add(digital);
			idx++;
		}
		while (left > 0); 

		// put "-"
		GameObject minusSign = (GameObject)GameObject.Instantiate(ChildObj);
		minusSign.GetComponent<SpriteRenderer>().sprite = LetterSpriteList[53];
		width = minusSign.GetComponent<SpriteRenderer>().bounds.size.x;
		minusSign.GetComponent<SpriteRenderer>().color = (c != null) ? c.Value : Color.white;
		// Goes a full sign width past the last digit's edge, leaving a half-width gap if the pivot
		// is centred.
		beginX-= (prevWidth / 2f + width);
		TempPos.x = beginX;
		minusSign.transform.localPosition = new Vector3(TempPos.x + OffX, TempPos.y + OffY, 0f);
		prevWidth = width;
		minusSign.transform.SetParent(NewParent.transform, false);
		myList.Add(minusSign);
		idx++;

		float selfWidth = GetMaxBounds(NewParent).size.x/2f-myList[0].GetComponent<SpriteRenderer>().bounds.size.x / 2f;
		foreach (GameObject obj in myList)
		{
			Vector3 pos = obj.transform.localPosition;
			pos.x += selfWidth;
			obj.transform.localPosition = pos;
		}
		
		return NewParent;
	}

}
