// The example: it plays Unity's part for the game. It builds each level from a text map, as Unity loads a scene,
// runs the frames, feeds the typed keys and prints the grid.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Level {

	public const float STEP = 0.02f;
	// the map's pieces, in the order in which the grid shows them when they share a cell
	public const string PIECES = "P*XbTOEG~#HA";
	/// <summary>
	/// TYPES[i] belongs to PIECES[i]; makePiece and show rely on the two keeping one order.
	/// </summary>
	static readonly Type[] TYPES = {
		typeof(Player), typeof(Flame), typeof(PushButton), typeof(PushBlock), typeof(Torch), typeof(Bomb),
		typeof(Enemy), typeof(GlitchBoulder), typeof(Water), typeof(Wall), typeof(Ladder), typeof(Amulet)
	};
	static readonly KeyCode[] ARROWS = { KeyCode.UpArrow, KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.LeftArrow };

	static string[] _maps;
	static GameObject _messageBox;

	public static void Main(string[] args) {
		load(args.Select(File.ReadAllText).ToArray());
		Console.Write(show());
		string line;
		while (Engine.running && (line = Console.ReadLine()) != null) {
			type(line);
			if (Engine.running) {
				Console.Write(show());
			}
		}
	}

	public static void load(params string[] maps) {
		_maps = maps;
		Engine.buildLevel = build;
		// LoadLevel only records the level; the first frame of run builds it at the end of that
		// frame.
		Application.LoadLevel(0);
		run(1);
	}

	// u, r, d, l press that arrow for a frame, then a second runs; . runs a second; q quits
	public static void type(string line) {
		foreach(char c in line) {
			int arrow = "urdl".IndexOf(c);
			if (arrow >= 0) {
				// Pressed keys are cleared at the end of each frame, so the arrow counts for one
				// frame only.
				Input.pressed.Add(ARROWS[arrow]);
			}
			if (c == 'q') {
				GridManager.instance.quitGame();
			} else if (arrow >= 0 || c == '.') {
				run(1);
			}
		}
	}

	public static void run(float seconds) {
		// A second is Math.Round(1 / 0.02) = 50 frames.
		for (int i = 0; i < Math.Round(seconds / STEP); i++) {
			Engine.frame(STEP);
		}
	}

	// rows of cells, the top row first, then lines "window X Y W H" and at most one "message X Y W H"
	static void build(int level) {
		if (level >= _maps.Length) {
			Application.Quit();
			return;
		}
		string[] lines = _maps[level].Split('\n').Select(l => l.TrimEnd()).Where(l => l.Length > 0).ToArray();
		string[] rows = lines.Where(l => ! l.Contains(' ')).ToArray();
		GameObject grid = new GameObject("grid");
		grid.AddComponent<AudioSource>();
		GridManager manager = grid.AddComponent<GridManager>();
		// Max throws when the map has no row without a space.
		manager.width = rows.Max(r => r.Length);
		manager.height = rows.Length;
		GameObject camera = new GameObject("camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<ScreenShake>();
		new GameObject("ninjaaudio").AddComponent<AudioSource>();

		// Reset so a map without a message line hands its pieces null, not the last level's box;
		// boxes are built before pieces for this.
		_messageBox = null;
		foreach(string line in lines.Where(l => l.Contains(' '))) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int[] box = words.Skip(1).Select(int.Parse).ToArray();
			GameObject o = new GameObject(words[0]);
			o.transform.parent = grid.transform;
			// X, Y is the bottom-left cell: window 4 0 6 1 is centred at (6.5, 0) and covers cells
			// 4 to 9.
			o.transform.localPosition = new Vector3(box[0] + (box[2] - 1) / 2f, box[1] + (box[3] - 1) / 2f, 0);
			o.AddComponent<BoxCollider2D>().size = new Vector2(box[2], box[3]);
			if (words[0] == "message") {
				o.SetActive(false);
				_messageBox = o;
			} else {
				o.layer = LayerMask.NameToLayer("Wall");
			}
		}
		for (int r = 0; r < rows.Length; r++) {
			for (int x = 0; x < rows[r].Length; x++) {
				if (PIECES.IndexOf(rows[r][x]) >= 0) {
					// Characters outside PIECES leave the cell empty.
					makePiece(rows[r][x], new Vector3(x, rows.Length - 1 - r, 0), grid.transform);
				}
			}
		}
	}

	static GameObject makePiece(char c, Vector3 cell, Transform grid) {
		GameObject o = new GameObject(c.ToString());
		o.transform.parent = grid;
		o.transform.localPosition = cell;
		o.AddComponent<SpriteRenderer>().sprite = new Sprite();
		Component piece = o.AddComponent(TYPES[PIECES.IndexOf(c)]);
		if (piece is Player) {
			o.AddComponent<Animator>();
		}
		if (piece is Bomb bomb) {
			o.AddComponent<AudioSource>();
			bomb.litSprite = new Sprite();
			bomb.litSound = new AudioClip();
			bomb.explosionSound = new AudioClip();
			bomb.flamePrefab = makePiece('*', cell, grid);
			// Kept out of the frame loop, so this flame never starts or updates.
			Engine.objects.Remove(bomb.flamePrefab);
		}
		if (piece is Enemy enemy) {
			enemy.squishSprite = new Sprite();
		}
		if (piece is Amulet amulet) {
			amulet.messageBox = _messageBox;
		}
		if (piece is GlitchBoulder boulder) {
			boulder.errorMessage = _messageBox;
		}
		if (piece is PushButton) {
			o.AddComponent<XButton>().messageBox = _messageBox;
		}
		return o;
	}

	// the level's number and the grid in the map's characters: w where a window covers a cell with no piece
	public static string show() {
		GridManager grid = GridManager.instance;
		int wallMask = 1 << LayerMask.NameToLayer("Wall");
		StringBuilder s = new StringBuilder("level " + Application.loadedLevel + "\n");
		for (int y = grid.height - 1; y >= 0; y--) {
			for (int x = 0; x < grid.width; x++) {
				Vector2 cell = new Vector2(x, y);
				// The lowest index among the cell's pieces is shown; an empty cell gives
				// PIECES.Length, which shows as w under a Wall-layer box and as . elsewhere.
				int shown = grid.currentGridInhabitants(cell).Select(p => Array.IndexOf(TYPES, p.GetType())).DefaultIfEmpty(PIECES.Length).Min();
				bool window = Physics2D.OverlapPoint(grid.toActualCoord(cell), wallMask);
				s.Append(shown < PIECES.Length ? PIECES[shown] : window ? 'w' : '.');
			}
			s.Append('\n');
		}
		if (_messageBox && _messageBox.activeInHierarchy) {
			s.Append("message\n");
		}
		if (grid.isPaused) {
			s.Append("paused\n");
		}
		return s.ToString();
	}
}
