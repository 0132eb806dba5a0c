using Core;
using Core.Enitites;
using Library;
using Library.Extensions;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carries items parented under contents, moving them while isOn and dropping them off past either
/// end.
/// </summary>
public class IOConveyorBelt : IObject
{
	public bool isOn;
	private IEMovingConveyorBelt movingBelt;
	public float level;
	public Transform contents;
	public Transform iEScannerGO;
	private IEScanner scanner;
	private List<IObject> list;
	public Animator anim;
	public Animator beltAnim;
	public Animator lightAnim;
	public const float DRAG_THRESHOLD = 0.5f;
	private Vector2 dragOffset;
	private Vector2 dragStart;
	private Vector2 lastTouch;
	private int dragPointerId = EMPTY;
	private IObject dragObject;
	private float minBottom;
	private AudioClip slideClip;

	public override void Init()
	{
		

		id = 3006;
		beltAnim = GetComponent<Animator>();
		// Captured before anything else as the floor that items handled as a table settle on.
		minBottom = Bottom;
		contents.localPosition = -Vector3.forward * 0.01f;
		list = new List<IObject>();
		// Only active children are collected; each one is then registered through AddIObject.
		contents.GetComponentsInChildren(false, list);
		movingBelt = GetComponentInChildren<IEMovingConveyorBelt>();
		foreach (IObject iObject in list)
		{
			AddIObject(iObject);
		}
		// After this, level is an absolute height above Top, no longer an offset.
		level += Top;
		slideClip = Resources.Load<AudioClip>("Audio/escalator");
		if (iEScannerGO)
		{
			scanner = iEScannerGO.GetComponent<IEScanner>();
		}

	}

	public override void IUpdate()
	{
		if (isOn)
		{
			// Fixed 0.05 units per update call, not scaled by time.
			MoveBelt(0.05f);
		}
	}

	public override bool OnHandleInteractee(IObject interactee)
	{
		// Ids 9 and 100 are not carried; they settle at minBottom instead.
		if (interactee.id == 9 || interactee.id == 100) return HandleAsTable(interactee);

		LerpFunction function = LerpFunction.GetLerpFunction(Library.EasingFunction.Linear, 0.1f);

		if (gameObject.transform.position.x >= interactee.transform.position.x)
			anim.SetBool("on", true);

		AddIObject(interactee);
		interactee.MoveTo(interactee.PositionAfterSettingBottom(level), function, false);
		return true;
	}

	private bool HandleAsTable(IObject interactee)
	{
		// Only items whose bottom is above minBottom are accepted; others get false.
		if (interactee.Bottom > minBottom)
		{
			LerpFunction function = LerpFunction.GetLerpFunction(Library.EasingFunction.EaseOutBounce, 0.03f);
			Vector3 pos = interactee.PositionAfterSettingBottom(minBottom);
			interactee.MoveTo(pos, function, false);
			return true;
		}
		return false;
	}

	// When user try to drag object from belt
	public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
	{
		// Returning null means the belt never hands over an object to drag.
		return null;
	}

	//Called for drag again on the conveyor belt
	public override IObject OnPointerDrag(Vector2 worldPoint, int pointerId)
	{
		return null;
	}

	//Called when user stop dragging
	public override IObject OnPointerUp(Vector2 worldPoint, int pointerId)
	{
		return null;
	}

	private void MoveBelt(float dx)
	{
		Vector3 pos = contents.position;
		pos.x += dx;
		contents.position = pos;
		if (movingBelt)
		{
			// Texture is scrolled by the same step so it keeps pace with the items.
			movingBelt.Move(dx);
		}
		BeltMoved();
	}

	private void AddIObject(IObject obj)
	{
		Debug.Log("Parent=" + gameObject.transform.position.x + "...Child=" + obj.transform.position.x);
		if (gameObject.transform.position.x >= obj.transform.position.x)
			anim.SetBool("on", true);

		beltAnim.Play("anim1");
		lightAnim.Play("anim1");
		obj.SetParent(this, contents);
		obj.LocalPosition = obj.LocalPosition.SetZ(0);
		// Carried items cannot be touched; RemoveIObject turns the collider back on.
		obj.TouchCollider.enabled = false;
		// Init passes objects already in list, so this check keeps them from being added twice.
		if (!list.Contains(obj))
		{
			list.Add(obj);
		}
	}

	private void RemoveIObject(IObject obj)
	{
		obj.SetParent(null, null);
		obj.TouchCollider.enabled = true;
		// Count is read before Remove, so 1 means the last item is leaving and the belt stops its
		// animations.
		if (list.Count == 1)
		{
			anim.SetBool("on", false);
			anim.SetTrigger("off");
			beltAnim.Play("anim0");
			lightAnim.Play("anim0");
		}

		list.Remove(obj);
	}

	private void BeltMoved()
	{
		for (int i = 0; i < list.Count; i++)
		{
			IObject obj = list[i];
			// Items taken off the belt elsewhere are dropped; i-- makes up for the shifted list.
			if (obj.Parent != this)
			{
				list.Remove(obj);
				i--;
				continue;
			}
			// An item must be 0.2 units past an edge before it falls off.
			bool left = obj.Right < Left - 0.2f;
			bool right = obj.Left > Right + 0.2f;
			if (left || right)
			{
				RemoveIObject(obj);
				Vector3 pos;
				if (left)
				{
					pos = obj.PositionAfterSettingBottom(level);
					pos.z = Position.z - 0.1f;
				}
				else
				{
					pos = obj.PositionAfterSettingBottom(Bottom + 0.3f);
					pos.z = Position.z + 0.1f;
				}
				LerpFunction function = LerpFunction.GetLerpFunction(Library.EasingFunction.EaseOutBounce, 0.05f);
				// OnReleased runs once the item has landed.
				function.OnFinish = OnLanded;
				obj.MoveTo(pos, function, false);
				// RemoveIObject took obj out of list, so i-- keeps the next item from being
				// skipped.
				i--;
			}

		}
	}

	private void OnLanded(IObject iObject) {
		iObject.OnReleased();
	}

	private IObject GetDragObject(Vector2 worldPoint)
	{
		foreach (IObject iObject in list)
		{
			if (iObject.IsOverlapPoint(worldPoint))
			{
				return iObject;
			}
		}
		return null;
	}

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Vector3 bl = new Vector3(Left, Top + level);
        Vector3 br = new Vector3(Right, Top + level);

       Gizmos.DrawLine(bl, br);
    }
    
}
