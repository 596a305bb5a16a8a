/*
 * A pushable block that sends xPressed to components on its own object, such as XButton, each time
 * it is pushed.
 */
using UnityEngine;

public class PushButton : GridPiece {
	
	
	// Use this for initialization
	void Start () {
		init();		
	}
	
	override public void init() {
		_type = WALL_TYPE | HORIZONTAL_PUSH | VERTICAL_PUSH;
		base.init();
	}
	
	override public bool canOverlapWithClaimer(GridPiece claimer) {
		return ! claimer.hasType(WALL_TYPE | GLITCH_TYPE);
	}

	override public void push(Dir dir) {
		base.push(dir);
		// DontRequireReceiver keeps the call quiet when no component handles xPressed.
		SendMessage("xPressed", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Same as GridPiece.canPush but without the Wall-layer raycast, so only flags, grid bounds and
	/// occupants of the target cell decide.
	/// </summary>
	override public bool canPush (Dir dir)
	{		
		if (dir == Dir.LEFT || dir == Dir.RIGHT) {
			if (! hasType(HORIZONTAL_PUSH)) {
				return false;
			}
		}
		if (dir == Dir.UP || dir == Dir.DOWN) {
			if (! hasType(VERTICAL_PUSH)) {
				return false;
			}
		}

		Vector2 dest = pointFromDir(_gridPos, dir);
		if (! GridManager.instance.inGrid(dest)) {
			return false;
		}
		
		foreach(GridPiece d in GridManager.instance.currentGridInhabitants(dest)) {
			if (! canOverlapWithClaimer(d) && ! d.canPush(dir)) {
				return false;
			}
		}
		foreach(GridPiece d in GridManager.instance.claimedGridInhabitants(dest)) {
			if (! canOverlapWithClaimer(d)) {
				return false;
			}
		}
		
		return true;
	}
}
