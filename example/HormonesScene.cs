/*
 * Builds in code the object tree that the hormone menu expects. A canvas holds the HormonesMenu
 * and a menu object, which has tooltip texts, a meter, buy and exit buttons, and fifteen rows of
 * three option buttons under box. Start seeds the saved sex and points, then calls the menu's
 * ShellStart. Frame runs the menu's Update once, either with Escape held or followed by a click
 * that must pass Click's checks. Screen renders the resulting state as text for the console and
 * the tests.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

// The engine's part for the hormone menu: builds the scene's objects as the engine would load them,
// runs a frame and delivers its key or click, and prints what the screen shows.
public class HormonesScene
{
	/// <summary>
	/// Trees is indexed by the side number 1 to 3 that Row receives, and Traits by level minus one,
	/// so levels run 1 to 5. Together they build button names and tooltips: for example, Row(3, 2)
	/// option 2 gets "Female tier 2, option 2" and "Shifts the build 2 steps female."
	/// </summary>
	private static readonly string[] Trees = { "", "Male", "Neutral", "Female" };
	private static readonly string[] Traits = { "voice", "build", "stamina", "skin", "hair" };

	/// <summary>
	/// The menu component is attached here, so a SendMessage on the canvas is what reaches its
	/// Update.
	/// </summary>
	public readonly GameObject canvas = new GameObject( "Canvas" );
	public readonly HormonesMenu hormonesMenu;
	public readonly Button exitButton;
	/// <summary>
	/// Holds row labels such as "neutral 4" with their buttons, in construction order, which is the
	/// order Screen prints them: male, then female, then neutral.
	/// </summary>
	private readonly List<(string label, Button[] buttons)> rows = new List<(string label, Button[] buttons)>();

	// Seeds the saved keys as the rest of the game would, builds the scene and starts the menu as the game's shell does.
	public static HormonesScene Start( int sex, int points )
	{
		// These keys are written before the scene exists, so ShellStart already finds them; a
		// scene started with 3 points is expected to show "3" on the meter.
		DlgManager.GameKeys.Seti( "SEX", sex, "value" );
		DlgManager.GameKeys.Seti( "HORMONES", points, "value" );

		var scene = new HormonesScene();
		scene.hormonesMenu.ShellStart();
		return scene;
	}

	public HormonesScene()
	{
		hormonesMenu = canvas.AddComponent<HormonesMenu>();
		hormonesMenu.menu = Child( "menu", canvas );
		hormonesMenu.box = Child( "box", hormonesMenu.menu );
		hormonesMenu.name = Child( "name", hormonesMenu.menu ).AddComponent<Text>();
		hormonesMenu.desc = Child( "desc", hormonesMenu.menu ).AddComponent<Text>();
		hormonesMenu.hormoneMeter = Child( "hormoneMeter", hormonesMenu.menu ).AddComponent<Text>();
		hormonesMenu.hormones = Child( "hormones", hormonesMenu.menu ).AddComponent<Button>();
		// The exit button is kept on the scene rather than the menu, so Click can find it.
		exitButton = Child( "exit", hormonesMenu.menu ).AddComponent<Button>();
		hormonesMenu.fps = new GameObject( "FPSController" ).AddComponent<FirstPersonController>();
		Camera.main = new GameObject( "Main Camera" ).AddComponent<Camera>();
		hormonesMenu.openSound = new AudioClip { name = "open" };
		hormonesMenu.closeSound = new AudioClip { name = "close" };

		// Side 1 rows feed the plain fields, side 3 the F fields and side 2 the N fields, and this
		// call order fixes the order of rows.
		hormonesMenu.btn1Bin = Row( 1, 1 );
		hormonesMenu.btn2Bin = Row( 1, 2 );
		hormonesMenu.btn3Bin = Row( 1, 3 );
		hormonesMenu.btn4Bin = Row( 1, 4 );
		hormonesMenu.btn5Bin = Row( 1, 5 );
		hormonesMenu.btn1FBin = Row( 3, 1 );
		hormonesMenu.btn2FBin = Row( 3, 2 );
		hormonesMenu.btn3FBin = Row( 3, 3 );
		hormonesMenu.btn4FBin = Row( 3, 4 );
		hormonesMenu.btn5FBin = Row( 3, 5 );
		hormonesMenu.btn1NBin = Row( 2, 1 );
		hormonesMenu.btn2NBin = Row( 2, 2 );
		hormonesMenu.btn3NBin = Row( 2, 3 );
		hormonesMenu.btn4NBin = Row( 2, 4 );
		hormonesMenu.btn5NBin = Row( 2, 5 );
	}

	private static GameObject Child( string name, GameObject parent )
	{
		var child = new GameObject( name );
		child.transform.SetParent( parent.transform );
		return child;
	}

	// One row of three option buttons "Button (SLO)" under box, in option order.
	private Button[] Row( int side, int level )
	{
		var buttons = new Button[3];

		for ( int option = 1; option <= 3; option++ )
		{
			// The name runs the side, level and option digits together: Row(2, 1) option 3 gives
			// "Button (213)". Click finds the button by that name, and BtnData saves its owned
			// state under it.
			GameObject button = Child( "Button (" + side + level + option + ")", hormonesMenu.box );
			BtnData data = button.AddComponent<BtnData>();
			data.name = Trees[side] + " tier " + level + ", option " + option;
			data.desc = "Shifts the " + Traits[level - 1] + " " + option + " step" + ( option > 1 ? "s" : "" ) + " " + Trees[side].ToLower() + ".";
			buttons[option - 1] = button.AddComponent<Button>();
		}

		rows.Add( ( Trees[side].ToLower() + " " + level, buttons ) );
		return buttons;
	}

	// One frame: "esc" holds Escape through the menu's Update; any other input clicks that button
	// (an option id such as 213, "buy" or "exit"). Answers why nothing was clicked, or null.
	public string Frame( string input )
	{
		// Cleared at the start of every frame, so Screen reports only a sound played during this
		// frame, and "none" otherwise.
		AudioSource.lastPlayed = null;

		if ( input == "esc" )
		{
			// Escape counts as down only inside this one Update and reads false again afterwards,
			// so one "esc" toggles the menu once; no click follows.
			Input.HoldForFrame( KeyCode.Escape, () => canvas.SendMessage( "Update" ) );
			return null;
		}

		// Every other input first runs an Update with no key held, then the click.
		canvas.SendMessage( "Update" );
		return Click( input );
	}

	private string Click( string id )
	{
		Button button;
		Action onClick;

		if ( id == "buy" )
		{
			button = hormonesMenu.hormones;
			onClick = hormonesMenu.ParseAdvancement;
		}

		else if ( id == "exit" )
		{
			button = exitButton;
			onClick = hormonesMenu.ExitGame;
		}

		else
		{
			button = hormonesMenu.box.transform.Find( "Button (" + id + ")" )?.GetComponent<Button>();
			// The id is parsed lazily. An id that is not a number never reaches int.Parse, because
			// Find fails for its name and the "no button" answer returns first.
			onClick = () => hormonesMenu.ParseChoice( int.Parse( id ) );
		}

		if ( button == null )
			return "nothing clicked: there is no button \"" + id + "\"";

		// This is checked before visibility because a closed menu makes every button inactive in
		// the hierarchy, which would otherwise be reported as hidden.
		if ( !hormonesMenu.menu.activeSelf )
			return "nothing clicked: the menu is closed";

		if ( !button.gameObject.activeInHierarchy )
			return "nothing clicked: button " + id + " is hidden";

		if ( !button.interactable )
			return "nothing clicked: button " + id + " is not interactable";

		onClick();
		return null;
	}

	public string Screen()
	{
		var screen = new StringBuilder();
		screen.Append( "menu: " + ( hormonesMenu.menu.activeSelf ? "open" : "closed" ) );
		screen.Append( " | cursor: " + ( hormonesMenu.fps.m_MouseLook.m_cursorIsLocked ? "locked" : "unlocked" ) );
		screen.AppendLine( " | sound: " + ( AudioSource.lastPlayed?.name ?? "none" ) );
		screen.AppendLine( "meter: " + hormonesMenu.hormoneMeter.text + " | buy: " + ( hormonesMenu.hormones.interactable ? "on" : "off" ) );
		screen.AppendLine( "tooltip: " + hormonesMenu.name.text + " - " + hormonesMenu.desc.text );

		foreach ( var row in rows )
		{
			// Rows of the other sex are inactive, and a closed menu hides every row, so a closed
			// menu prints no rows at all.
			if ( !row.buttons[0].gameObject.activeInHierarchy )
				continue;

			// Padding to 11 characters leaves a space after even the longest label, "neutral 5:"
			// at 10 characters.
			screen.Append( ( row.label + ":" ).PadRight( 11 ) );

			foreach ( Button button in row.buttons )
			{
				string mark = button.interactable ? "on" : "off";

				if ( button.colors.normalColor == Color.white )
					mark += ",white";

				// Skipping the 8 characters of "Button (" leaves the three-digit id, such as
				// "112"; ",white" marks a button whose normal colour is white.
				screen.Append( " [" + button.gameObject.name.Substring( 8, 3 ) + " " + mark + "]" );
			}

			screen.AppendLine();
		}

		return screen.ToString();
	}
}
