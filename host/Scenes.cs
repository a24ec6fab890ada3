// The host's scene files: builders for MainMenu, Menu and Level that create the objects, the
// prefabs and the field references the scripts expect. World layout: the camera shows x from
// -2.8125 to 2.8125 and y from -5 to 5; UI objects (under a Canvas) get no real layout.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Each builder calls Common first, then creates its own objects and assigns the script fields
	/// from them; a field not assigned here keeps its default value.
	/// </summary>
	static class Scenes
	{
		static readonly Color textColor = Constants.textsColor;
		/// <summary>
		/// Fully transparent black, for invisible hit areas and for texts that start hidden.
		/// </summary>
		static readonly Color clear = new Color(0, 0, 0, 0);

		public static void Register()
		{
			// These names are the ones Player.LoadScene takes, such as "MainMenu" from Game.Start.
			Player.RegisterScene("MainMenu", MainMenu);
			Player.RegisterScene("Menu", Menu);
			Player.RegisterScene("Level", Level);
		}

		// ---------------- helpers ----------------

		static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
		{
			// Parents with worldPositionStays false, so x and y are local to the parent; with no
			// parent, local and world positions are the same, and z starts at 0.
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		static GameObject Canvas(string name, Transform parent = null)
		{
			// Descendants of this object count as UI for Game.Show, which gives them no screen
			// position.
			GameObject go = Obj(name, parent);
			go.AddComponent<Canvas>();
			return go;
		}

		static GameObject Rect(string name, Transform parent)
		{
			GameObject go = Obj(name, parent);
			// A plain object with a RectTransform; the lists that cells go into are made this way.
			go.AddComponent<RectTransform>();
			return go;
		}

		static CanvasGroup Group(string name, Transform parent, float alpha, bool interactable = true)
		{
			// A non-interactable CanvasGroup makes Game.Click skip every button below it; alpha
			// alone hides nothing from the host.
			CanvasGroup g = Obj(name, parent).AddComponent<CanvasGroup>();
			g.alpha = alpha;
			g.interactable = interactable;
			return g;
		}

		// A Text; translated ones carry a LanguageHandler and take their string from Lang/<language>.json by name.
		static Text Label(string name, Transform parent, string text, bool translated = false)
		{
			GameObject go = Obj(name, parent);
			Text t = go.AddComponent<Text>();
			t.text = text;
			t.color = textColor;
			if (translated)
				go.AddComponent<LanguageHandler>().textObject = t;
			return t;
		}

		static Button MakeButton(string name, Transform parent, UnityAction onClick, bool label = false, float y = 0)
		{
			// The white Image is the button's graphic; with label, a translated child Text named
			// name + "Text" starts with the name itself, so Play gets PlayText reading "Play".
			GameObject go = Obj(name, parent, 0, y);
			go.AddComponent<Image>().color = Color.white;
			Button b = go.AddComponent<Button>();
			if (onClick != null)
				b.onClick.AddListener(onClick);
			if (label)
				Label(name + "Text", go.transform, name, true);
			return b;
		}

		static SpriteRenderer Sprite(GameObject go, Color color)
		{
			SpriteRenderer r = go.AddComponent<SpriteRenderer>();
			r.color = color;
			return r;
		}

		static BoxCollider Box(GameObject go, float w, float h)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			// Depth is always 1; only width and height vary.
			box.size = new Vector3(w, h, 1);
			return box;
		}

		static GameObject Sound(string name, float seconds, bool effect)
		{
			GameObject go = new GameObject(name);
			AudioSource source = go.AddComponent<AudioSource>();
			// Mono at 44100 Hz, so the sample count is 44100 times the length: 0.3 s gives 13230
			// samples and 1.5 s gives 66150.
			source.clip = AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
			// Each instance is set to start playing as soon as it is created.
			source.playOnAwake = true;
			// Only the effects get an AudioElement; the two music prefabs do not.
			if (effect)
				go.AddComponent<AudioElement>();
			return Player.MakePrefab(go);
		}

		// ---------------- in every scene ----------------

		// The four persistent objects (a second copy destroys itself in its Awake), then the camera.
		static void Common()
		{
			// Music prefabs go in the order Menu, Game, each an hour long; the six effect prefabs
			// keep the listed order, Win at 1.5 s and the rest at 0.3 s.
			AudioController audio = Obj("AudioController").AddComponent<AudioController>();
			audio.bgmPrefabs_ = new[] { Sound("Menu", 3600, false), Sound("Game", 3600, false) };
			audio.sfxPrefabs_ = new[] { "Button", "Swipe", "Dip", "Select", "Paint", "Win" }
				.Select(n => Sound(n, n == "Win" ? 1.5f : 0.3f, true)).ToArray();

			GameObject loading = Obj("LoadingTransition");
			LoadingTransition transition = loading.AddComponent<LoadingTransition>();
			// The touch locker sits under the loading canvas; the block prefab is an Image in the
			// text colour, driven by LoadingBlockCanvas.
			transition.canvas_ = Canvas("LoadingCanvas", loading.transform).GetComponent<Canvas>();
			transition.touchLocker_ = Obj("LoadingTouchLocker", transition.canvas_.transform);
			GameObject block = new GameObject("LoadingBlock");
			Image blockImage = block.AddComponent<Image>();
			blockImage.color = textColor;
			block.AddComponent<LoadingBlockCanvas>().image_ = blockImage;
			transition.blockPrefab_ = Player.MakePrefab(block);

			GameObject levelLoader = Obj("LevelLoaderController");
			LevelLoaderController loader = levelLoader.AddComponent<LevelLoaderController>();
			GameObject loaderCanvas = Canvas("LevelLoaderCanvas", levelLoader.transform);
			loader.levelText_ = Label("LoadingLevelTitle", loaderCanvas.transform, "");
			loader.loadingText_ = Label("LoadingText", loaderCanvas.transform, "");
			// Both loader texts start empty and fully transparent.
			loader.levelText_.color = loader.loadingText_.color = clear;

			GameObject messages = Obj("MessageNotification");
			MessageNotification notification = messages.AddComponent<MessageNotification>();
			GameObject messageCanvas = Canvas("MessageCanvas", messages.transform);
			notification.canvasGroup_ = messageCanvas.AddComponent<CanvasGroup>();
			notification.canvasGroup_.blocksRaycasts = false;
			notification.holder_ = Obj("MessageHolder", messageCanvas.transform);
			notification.holder_.AddComponent<Image>().color = Color.white;
			// A y scale of 0 leaves the holder flat, and the message text starts at alpha 0, so
			// nothing of the message shows at first.
			notification.holder_.transform.localScale = new Vector3(1, 0, 1);
			notification.text_ = Label("MessageText", messageCanvas.transform, "");
			notification.text_.color = new Color(textColor.r, textColor.g, textColor.b, 0);
			// An invisible Message button sends clicks to VerifyNextMessage; it starts inactive,
			// and Game.Click ignores inactive objects, so "click Message" fails until it is
			// activated.
			Button message = MakeButton("Message", messageCanvas.transform, notification.VerifyNextMessage);
			message.GetComponent<Image>().color = clear;
			notification.buttonBlocker_ = message.gameObject;
			notification.buttonBlocker_.SetActive(false);
			// Stops the piece raycast while a message shows: in front of everything, covering the screen.
			notification.colliderBlocker_ = Obj("MessageColliderBlocker", messages.transform);
			// At z -9 the blocker sits between the camera at z -10 and the world at z 0; a 20 by
			// 20 box is well over the 5.625 by 10 units the camera sees.
			notification.colliderBlocker_.transform.position = new Vector3(0, 0, -9);
			Box(notification.colliderBlocker_, 20, 20);
			notification.colliderBlocker_.SetActive(false);

			GameObject cam = Obj("Main Camera");
			// Tagged MainCamera so Camera.main finds it, which Game.Show needs for screen
			// positions.
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0, 0, -10);
			Camera camera = cam.AddComponent<Camera>();
			camera.orthographic = true;
			// An orthographic size of 5 is the half height, hence y from -5 to 5; the x range of
			// ±2.8125 is 5 × 0.5625, a 9:16 width to height.
			camera.orthographicSize = 5;
		}

		// ---------------- MainMenu ----------------

		static void MainMenu()
		{
			Common();
			Transform canvas = Canvas("MainMenuCanvas").transform;
			MainMenuButtons menu = canvas.gameObject.AddComponent<MainMenuButtons>();

			menu.titleBLocks_ = Group("TitleBlocks", canvas, 1);
			// Four title blocks coloured by Constants.GetCellColor for indices 0 to 3.
			for (int i = 0; i < 4; i++)
				Obj("TitleBlock" + i, menu.titleBLocks_.transform).AddComponent<Image>().color = Constants.GetCellColor(i);

			// Play, Settings and Credits each carry a CanvasGroup on the button's own object,
			// stored in the menu, so making one non-interactable blocks that button for
			// Game.Click; they sit 1.2 apart at y -0.5, -1.7 and -2.9.
			menu.playButton_ = MakeButton("Play", canvas, menu.Play, true, -0.5f).gameObject.AddComponent<CanvasGroup>();
			menu.settingsButton_ = MakeButton("Settings", canvas, menu.Settings, true, -1.7f).gameObject.AddComponent<CanvasGroup>();
			menu.creditsButton_ = MakeButton("Credits", canvas, menu.Credits, true, -2.9f).gameObject.AddComponent<CanvasGroup>();
			// RateUs and MoreGames get translated labels; Facebook and Twitter have no label text.
			MakeButton("RateUs", canvas, menu.RateUs, true);
			MakeButton("Facebook", canvas, menu.Facebook);
			MakeButton("Twitter", canvas, menu.Twitter);
			MakeButton("MoreGames", canvas, menu.MoreGames, true);

			// Settings and credits start at alpha 0 and inactive, so their buttons cannot be
			// clicked until something activates the group.
			menu.settingsGroup_ = Group("SettingsGroup", canvas, 0);
			AudioButtons audio = canvas.gameObject.AddComponent<AudioButtons>();
			// The Music and Sound toggles share one AudioButtons with on and off colours; their
			// state texts start empty.
			audio.onColor_ = Constants.ConvertColor(124, 214, 140);
			audio.offColor_ = Constants.buttonDisabledColor;
			Button music = MakeButton("Music", menu.settingsGroup_.transform, audio.ToggleMusic);
			audio.musicImage_ = music.GetComponent<Image>();
			audio.musicText_ = Label("MusicState", music.transform, "");
			Label("MusicLabel", menu.settingsGroup_.transform, "Music", true);
			Button sound = MakeButton("Sound", menu.settingsGroup_.transform, audio.ToggleSound);
			audio.soundImage_ = sound.GetComponent<Image>();
			audio.soundText_ = Label("SoundState", sound.transform, "");
			Label("SoundLabel", menu.settingsGroup_.transform, "Sound", true);
			menu.settingsGroup_.gameObject.SetActive(false);

			menu.creditsGroup_ = Group("CreditsGroup", canvas, 0);
			Label("CreditsBody", menu.creditsGroup_.transform, "Credits", true);
			menu.creditsGroup_.gameObject.SetActive(false);
		}

		// ---------------- Menu ----------------

		static void Menu()
		{
			Common();
			GameObject canvas = Canvas("MenuCanvas");
			canvas.AddComponent<RectTransform>();
			MenuButtons buttons = canvas.AddComponent<MenuButtons>();
			MakeButton("Home", canvas.transform, buttons.BackToHome);
			Button back = MakeButton("BackToPackages", canvas.transform, buttons.BackToPackages);
			// BackToPackages starts non-interactable; BackToPackageButton is given the button and
			// its Image.
			back.interactable = false;
			BackToPackageButton backButton = back.gameObject.AddComponent<BackToPackageButton>();
			backButton.button_ = back;
			backButton.image_ = back.GetComponent<Image>();

			// PackagesHolder and LevelsHolder sit on the menu canvas; each gets a ScrollRect, a
			// RectTransform list for its cells and a cell prefab.
			PackagesHolder packages = canvas.AddComponent<PackagesHolder>();
			packages.canvas_ = canvas.GetComponent<Canvas>();
			packages.packageText_ = Label("PackageTitle", canvas.transform, "Packages");
			packages.levelText_ = Label("PackageLevels", canvas.transform, "");
			GameObject packageScroll = Obj("PackagesScroll", canvas.transform);
			packages.scrollRect_ = packageScroll.AddComponent<ScrollRect>();
			packages.cellList_ = Rect("PackageList", packageScroll.transform);
			packages.packageCellPrefab_ = PackageCellPrefab();

			LevelsHolder levels = canvas.AddComponent<LevelsHolder>();
			GameObject levelScroll = Obj("LevelsScroll", canvas.transform);
			levels.scrollRect_ = levelScroll.AddComponent<ScrollRect>();
			levels.canvasGroup_ = levelScroll.AddComponent<CanvasGroup>();
			// The levels view starts at alpha 0, but its CanvasGroup stays interactable, so
			// buttons under it can still be clicked through the host.
			levels.canvasGroup_.alpha = 0;
			levels.cellList_ = Rect("LevelList", levelScroll.transform);
			levels.levelCellPrefab_ = LevelCellPrefab();
		}

		static GameObject PackageCellPrefab()
		{
			GameObject go = new GameObject("PackageItem");
			PackageCell cell = go.AddComponent<PackageCell>();
			// The cell's hit area is a clear button whose click calls OnRelease; the visible parts
			// are the sibling Shadow, Block and Selector images.
			MakeButton("PackageCell", go.transform, cell.OnRelease).GetComponent<Image>().color = clear;
			cell.shadow_ = Obj("Shadow", go.transform);
			// The shadow is the package cell's starting colour darkened by 60 through
			// Constants.DarkenColor.
			cell.shadow_.AddComponent<Image>().color = Constants.DarkenColor(Constants.packageCellInitialColor, 60);
			cell.block_ = Obj("Block", go.transform).AddComponent<Image>();
			cell.selector_ = Obj("Selector", go.transform);
			cell.selectorImage_ = cell.selector_.AddComponent<Image>();
			cell.canvasGroupTexts_ = Group("Texts", go.transform, 1);
			cell.title_ = Label("Title", cell.canvasGroupTexts_.transform, "");
			cell.description_ = Label("Description", cell.canvasGroupTexts_.transform, "");
			cell.levels_ = Label("Levels", cell.canvasGroupTexts_.transform, "");
			return Player.MakePrefab(go);
		}

		static GameObject LevelCellPrefab()
		{
			GameObject go = new GameObject("LevelItem");
			LevelCell cell = go.AddComponent<LevelCell>();
			// Here the button's own Image is the cell's block_, with the level number as its child
			// Text.
			Button button = MakeButton("LevelCell", go.transform, cell.OnRelease);
			cell.block_ = button.GetComponent<Image>();
			cell.text_ = Label("LevelNumber", button.transform, "");
			return Player.MakePrefab(go);
		}

		// ---------------- Level ----------------

		static void Level()
		{
			Common();

			// UI: the buttons group (menu, undo, piece pages), the pause menu, the end-of-level buttons.
			GameObject ui = Canvas("UICanvas");
			// The controller and page scripts are created before the buttons because the button
			// listeners are bound to their methods.
			ButtonsCanvas buttons = ui.AddComponent<ButtonsCanvas>();
			EndGameButtons end = ui.AddComponent<EndGameButtons>();
			GameObject controllerObject = Obj("LevelController");
			LevelController controller = controllerObject.AddComponent<LevelController>();
			GameObject pieceHolderObject = Obj("LevelPieceHolder");
			LevelPiecePages pages = pieceHolderObject.AddComponent<LevelPiecePages>();

			// The buttons group starts at alpha 0 and non-interactable, so Menu, Undo and both
			// page buttons cannot be clicked until it turns interactable; the grid gets this group
			// as UICanvasGroup_.
			buttons.buttonsCanvas_ = Group("Buttons", ui.transform, 0, false);
			Transform group = buttons.buttonsCanvas_.transform;
			MakeButton("Menu", group, buttons.OpenTopMenu);
			controller.undoButtonImage_ = MakeButton("Undo", group, controller.UndoLastMovement).GetComponent<Image>();
			pages.backButton_ = MakeButton("PagesBack", group, pages.MovePageBackwards);
			pages.forwardButton_ = MakeButton("PagesForward", group, pages.MovePageForward);
			// The page objects are the page buttons' own objects.
			pages.backPage_ = pages.backButton_.gameObject;
			pages.forwardPage_ = pages.forwardButton_.gameObject;

			buttons.touchLocker_ = Obj("TouchLocker", ui.transform);
			buttons.touchLocker_.SetActive(false);
			// The pause menu sits at local y 600 under the UI canvas, which has no real layout
			// here; its buttons are listed as Resume, Restart, Quit.
			buttons.topMenu_ = Obj("TopMenu", ui.transform, 0, 600);
			Label("PauseTitle", buttons.topMenu_.transform, "Paused", true);
			buttons.topMenuButtons_ = new[] {
				MakeButton("Resume", buttons.topMenu_.transform, buttons.HideTopMenu, true).gameObject,
				MakeButton("Restart", buttons.topMenu_.transform, buttons.Restart, true).gameObject,
				MakeButton("Quit", buttons.topMenu_.transform, buttons.BackToMenu, true).gameObject
			};

			// The end-of-level group starts at alpha 0 and keeps the default interactable true;
			// the grid also holds it as canvasGroup_.
			CanvasGroup endGroup = Group("EndGame", ui.transform, 0);
			Label("LevelCompleteText", endGroup.transform, "Level complete", true);
			MakeButton("Next", endGroup.transform, end.NextLevel, true);
			MakeButton("Share", endGroup.transform, end.Share, true);
			MakeButton("EndMenu", endGroup.transform, end.BackToMenu, true);

			// The target picture, shown big while loading, then at the top.
			GameObject displayHolderObject = Obj("LevelDisplayHolder");
			LevelDisplayHolder displayHolder = displayHolderObject.AddComponent<LevelDisplayHolder>();
			GameObject displayCanvas = Canvas("DisplayCanvas", displayHolderObject.transform);
			displayHolder.canvas_ = displayCanvas.GetComponent<Canvas>();
			displayHolder.levelDisplay_ = Obj("LevelDisplay", displayCanvas.transform).AddComponent<LevelDisplay>();
			GameObject displayBlock = new GameObject("DisplayBlock");
			// One object carries both the LevelDisplayBlock and the Image it drives, then becomes
			// the display's block prefab.
			displayBlock.AddComponent<LevelDisplayBlock>().image_ = displayBlock.AddComponent<Image>();
			displayHolder.levelDisplay_.blockPrefab_ = Player.MakePrefab(displayBlock);

			// The grid the pieces paint; LevelGrid centres and scales it.
			GameObject gridHolderObject = Obj("LevelGridHolder");
			LevelGridHolder gridHolder = gridHolderObject.AddComponent<LevelGridHolder>();
			LevelGrid grid = Obj("LevelGrid", gridHolderObject.transform).AddComponent<LevelGrid>();
			gridHolder.levelGrid_ = grid;
			// Blocks come from BlockPrefab and the hidden edge pieces from EdgePrefab.
			grid.blockPrefab_ = BlockPrefab();
			grid.blockHiddenPrefab_ = EdgePrefab();
			// The particles sit under the holder, beside the grid rather than inside it.
			grid.particleSystem_ = Obj("GridParticles", gridHolderObject.transform).AddComponent<ParticleSystem>();
			grid.canvasGroup_ = endGroup;
			grid.UICanvasGroup_ = buttons.buttonsCanvas_;

			// The pieces at the bottom: LevelPieceHolder moves the container, LevelPieceGrid pages it.
			LevelPieceHolder pieceHolder = pieceHolderObject.AddComponent<LevelPieceHolder>();
			pieceHolder.levelPiecePages_ = pages;
			// The piece container and the bucket holder both sit at y
			// GameConstants.bottomHolders_.
			pieceHolder.gridPagesContainer_ = Obj("PiecesContainer", pieceHolderObject.transform, 0, GameConstants.bottomHolders_);
			// LevelPieceGrid is a child of the container, so moving the container moves the pieces
			// with it.
			pieceHolder.levelPieceGrid_ = Obj("LevelPieceGrid", pieceHolder.gridPagesContainer_.transform).AddComponent<LevelPieceGrid>();
			pieceHolder.levelPieceGrid_.piecePrefab_ = PiecePrefab();

			// The paint buckets, shown while a piece is held.
			GameObject bucketHolderObject = Obj("LevelBucketHolder", null, 0, GameConstants.bottomHolders_);
			LevelBucketHolder bucketHolder = bucketHolderObject.AddComponent<LevelBucketHolder>();
			bucketHolder.levelBucketGrid_ = Obj("LevelBucketGrid", bucketHolderObject.transform).AddComponent<LevelBucketGrid>();
			// The bucket group prefab holds the bucket prefab, and the bucket grid holds the group
			// prefab.
			GameObject bucketGroup = new GameObject("LevelBucketGroup");
			bucketGroup.AddComponent<LevelBucketGroup>().bucketPrefab_ = BucketPrefab();
			bucketHolder.levelBucketGrid_.groupPrefab_ = Player.MakePrefab(bucketGroup);

			// The held piece: follows the finger; its small box meets the blocks and buckets.
			GameObject selectedObject = Obj("LevelPieceSelected", null, 0, 20);
			selectedObject.tag = "PieceSelected";
			// Layer 2 is Unity's built-in Ignore Raycast layer, used here for the held piece,
			// blocks, edges and buckets; the piece bounds stay on the default layer.
			selectedObject.layer = 2;
			LevelPieceSelected selected = selectedObject.AddComponent<LevelPieceSelected>();
			// A 0.1 by 0.1 box, a tenth of a block's width.
			selected.boxCollider_ = Box(selectedObject, 0.1f, 0.1f);
			// Unity reports collisions and trigger contacts only when one of the two objects has a
			// Rigidbody; the blocks and buckets have none.
			selectedObject.AddComponent<Rigidbody>();
		}

		static GameObject BlockPrefab()
		{
			GameObject go = new GameObject("LevelBlock");
			go.layer = 2;
			Box(go, 1, 1);
			LevelBlock block = go.AddComponent<LevelBlock>();
			// The base sprite is light grey (235, 235, 235); the shadow child is black at 30%
			// alpha, and the dim child starts white at alpha 0.
			block.spriteRenderer_ = Sprite(go, Constants.ConvertColor(235, 235, 235));
			GameObject shadow = Obj("Shadow", go.transform);
			Sprite(shadow, new Color(0, 0, 0, 0.3f));
			block.shadow_ = shadow.AddComponent<BlockShadow>();
			GameObject dim = Obj("Dim", go.transform);
			block.dim_ = dim.AddComponent<BlockDim>();
			block.dim_.spriteRenderer_ = Sprite(dim, new Color(1, 1, 1, 0));
			return Player.MakePrefab(go);
		}

		static GameObject EdgePrefab()
		{
			GameObject go = new GameObject("Edge");
			go.layer = 2;
			Box(go, 1, 1);
			// An edge has only a collider and LevelBlockHidden, no sprite.
			go.AddComponent<LevelBlockHidden>();
			return Player.MakePrefab(go);
		}

		static GameObject PiecePrefab()
		{
			GameObject part = new GameObject("PiecePart");
			// The part prefab comes first because the piece's LevelPiecePart keeps it as
			// piecePart_.
			part.AddComponent<PiecePart>().spriteRenderer_ = Sprite(part, Color.white);
			Player.MakePrefab(part);

			GameObject go = new GameObject("LevelPiece");
			LevelPiece piece = go.AddComponent<LevelPiece>();
			GameObject parts = Obj("Parts", go.transform);
			piece.parts_ = parts.AddComponent<LevelPiecePart>();
			piece.parts_.piecePart_ = part;
			GameObject bound = Obj("LevelPieceBound", go.transform);
			bound.tag = "Piece";
			piece.bounds_ = bound.AddComponent<LevelPieceBound>();
			// The bound child is tagged Piece and its 1.3 by 1.3 box is the collider
			// LevelPieceBound uses; the piece's Text sits on the same object.
			piece.bounds_.collider_ = Box(bound, 1.3f, 1.3f);
			piece.bounds_.parts_ = parts;
			piece.text_ = bound.AddComponent<Text>();
			piece.text_.color = textColor;
			return Player.MakePrefab(go);
		}

		static GameObject BucketPrefab()
		{
			GameObject particle = new GameObject("BucketParticle");
			particle.AddComponent<LevelBucketParticle>().particleSystem_ = particle.AddComponent<ParticleSystem>();
			Player.MakePrefab(particle);

			GameObject go = new GameObject("LevelBucket");
			go.layer = 2;
			// The bucket is scaled to half, so its collider, sized from
			// GameConstants.colorBucketNormal_, covers half that size in the world.
			go.transform.localScale = new Vector3(0.5f, 0.5f, 1);
			LevelBucket bucket = go.AddComponent<LevelBucket>();
			bucket.boxCollider_ = Box(go, GameConstants.colorBucketNormal_.x, GameConstants.colorBucketNormal_.y);
			bucket.paint_ = Sprite(go, Color.white);
			// Each bucket carries its own particle prefab, made just above.
			bucket.particlePrefab_ = particle;
			return Player.MakePrefab(go);
		}
	}
}
