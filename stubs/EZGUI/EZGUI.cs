// Replacement for the EZGUI controls (not the plug-in): the members that the game's pages call,
// plus Tap, Type and SnapTo for tests and the start. A tap on a disabled or hidden control does
// nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IUIObject
{
	object Data { get; set; }
	bool controlIsEnabled { get; set; }
}

public interface IKeyFocusable
{
}

public delegate void EZValueChangedDelegate(IUIObject obj);

public delegate void EZKeyboardCommitDelegate(IKeyFocusable control);

public class SpriteText : MonoBehaviour
{
	public string Text = string.Empty;
	public bool IsHidden;

	public void Hide(bool hide) { IsHidden = hide; }
}

public class UIControl : SpriteText, IUIObject
{
	EZValueChangedDelegate changed;

	public object Data { get; set; }
	public bool controlIsEnabled { get; set; } = true;

	public void SetValueChangedDelegate(EZValueChangedDelegate del) { changed = del; }

	public void Tap()
	{
		if(!controlIsEnabled || IsHidden) return;
		OnTap();
		if(changed != null) changed(this);
	}

	protected virtual void OnTap() { }
}

public class UIButton : UIControl { }

public class UISlider : UIControl { }

public class UIRadioBtn : UIControl
{
	public bool Value;

	protected override void OnTap() { Value = true; }
}

/// <summary>Holds a list of state names; a tap moves to the next.</summary>
public class UIStateToggleBtn : UIControl
{
	public string[] states = new string[0];
	public string StateName = string.Empty;

	public void SetToggleState(string stateName) { StateName = stateName; }

	protected override void OnTap()
	{
		if(states.Length > 0) StateName = states[(Array.IndexOf(states, StateName) + 1) % states.Length];
	}
}

public class UITextField : UIControl, IKeyFocusable
{
	public delegate void FocusDelegate(UITextField field);

	EZKeyboardCommitDelegate commit;
	FocusDelegate focus;

	public void SetCommitDelegate(EZKeyboardCommitDelegate del) { commit = del; }

	public void SetFocusDelegate(FocusDelegate del) { focus = del; }

	/// <summary>Takes focus, types the text over what was there and commits it.</summary>
	public void Type(string text)
	{
		if(!controlIsEnabled || IsHidden) return;
		if(focus != null) focus(this);
		Text = text;
		if(commit != null) commit(this);
	}
}

public class UIListItemContainer : UIControl
{
	public int Index;
}

public class UIScrollList : MonoBehaviour
{
	public delegate void ItemSnappedDelegate(IUIObject item);

	readonly List<UIListItemContainer> items = new List<UIListItemContainer>();
	ItemSnappedDelegate snapped;

	public Vector2 viewableArea;
	public bool touchScroll = true;
	public UISlider slider;
	public IUIObject SnappedItem;

	public int Count { get { return items.Count; } }

	public void AddItem(GameObject item)
	{
		UIListItemContainer c = item.GetComponent<UIListItemContainer>();
		if(c == null) c = item.AddComponent<UIListItemContainer>();
		InsertItem(c, items.Count);
	}

	public void InsertItem(UIListItemContainer item, int position)
	{
		items.Insert(position, item);
		for(int i = 0; i < items.Count; i++) items[i].Index = i;
	}

	public void ClearList(bool destroy)
	{
		if(destroy) foreach(UIListItemContainer item in items) Destroy(item.gameObject);
		items.Clear();
	}

	public void AddItemSnappedDelegate(ItemSnappedDelegate del) { snapped += del; }

	/// <summary>Scrolls the list so that the item at this index snaps into place.</summary>
	public void SnapTo(int index)
	{
		SnappedItem = items[index];
		if(snapped != null) snapped(SnappedItem);
	}
}
