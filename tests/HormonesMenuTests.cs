/*
 * Drives the hormone menu through HormonesScene, mostly by frames and occasionally by calling menu
 * methods or setting its fields directly. Each test builds a fresh scene on fresh saved keys. The
 * tests cover the defaults of GameKeys, which rows start visible for each sex, and opening and
 * closing with Escape. They also cover the refusals of Click, buying and its cost, how tiers
 * unlock rows, quitting, and an id that has no button.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The saved keys and the engine stand-in are static, so the tests run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class HormonesMenuTests
{
	private static HormonesScene Start( int sex, int points )
	{
		// The saved keys and the quit flag are static and would otherwise carry over from an
		// earlier test; Frame clears the last sound by itself.
		DlgManager.GameKeys = new GameKeys();
		Application.quitRequested = false;
		return HormonesScene.Start( sex, points );
	}

	private static bool[] Interactable( Button[] row ) => row.Select( btn => btn.interactable ).ToArray();

	[Fact]
	public void GameKeysReadZeroWhereNeverSetAndKeepFieldsApart()
	{
		var keys = new GameKeys();
		Assert.Equal( 0, keys.Valuei( "HORMONES", "value" ) );

		keys.Seti( "Button (112)", 1, "owned" );
		keys.Seti( "Button (112)", 7, "value" );
		Assert.Equal( 1, keys.Valuei( "Button (112)", "owned" ) );
		Assert.Equal( 7, keys.Valuei( "Button (112)", "value" ) );
	}

	[Fact]
	public void StartShowsTheRowsOfTheSavedSexWithTheMenuHidden()
	{
		// Sex 1 hides the male rows and shows the female and neutral ones. The menu starts closed,
		// buy is off, and the meter shows the points as text.
		HormonesMenu female = Start( 1, 3 ).hormonesMenu;
		Assert.False( female.btn1Bin[0].gameObject.activeSelf );
		Assert.True( female.btn1FBin[0].gameObject.activeSelf );
		Assert.True( female.btn1NBin[0].gameObject.activeSelf );
		Assert.False( female.menu.activeSelf );
		Assert.False( female.hormones.interactable );
		Assert.Equal( "3", female.hormoneMeter.text );

		HormonesMenu male = Start( 0, 3 ).hormonesMenu;
		Assert.True( male.btn5Bin[2].gameObject.activeSelf );
		Assert.False( male.btn5FBin[2].gameObject.activeSelf );
	}

	[Fact]
	public void EscapeOpensAndClosesTheMenuAndClearsThePick()
	{
		HormonesScene scene = Start( 0, 2 );
		HormonesMenu menu = scene.hormonesMenu;

		scene.Frame( "esc" );
		Assert.True( menu.menu.activeSelf );
		Assert.False( menu.fps.m_MouseLook.m_cursorIsLocked );
		Assert.Same( menu.openSound, AudioSource.lastPlayed );

		// The pick fills the tooltip, and closing the menu again must clear it and switch buy off.
		Assert.Null( scene.Frame( "112" ) );
		scene.Frame( "esc" );
		Assert.False( menu.menu.activeSelf );
		Assert.True( menu.fps.m_MouseLook.m_cursorIsLocked );
		Assert.Same( menu.closeSound, AudioSource.lastPlayed );
		Assert.Equal( string.Empty, menu.name.text );
		Assert.False( menu.hormones.interactable );

		// The cleared pick buys nothing, even called directly.
		menu.ParseAdvancement();
		Assert.Equal( 2, DlgManager.GameKeys.Valuei( "HORMONES", "value" ) );
	}

	[Fact]
	public void PickShowsTheTooltipAndTurnsBuyOnOnlyForAnUnownedOption()
	{
		HormonesScene scene = Start( 0, 2 );
		HormonesMenu menu = scene.hormonesMenu;
		Assert.Equal( "nothing clicked: the menu is closed", scene.Frame( "112" ) );

		scene.Frame( "esc" );
		// Tier 2 is locked while nothing is bought, and side 3 rows are hidden for sex 0.
		Assert.Equal( "nothing clicked: button 121 is not interactable", scene.Frame( "121" ) );
		Assert.Equal( "nothing clicked: button 311 is hidden", scene.Frame( "311" ) );

		BtnData data = menu.btn1Bin[1].GetComponent<BtnData>();
		Assert.Null( scene.Frame( "112" ) );
		Assert.Equal( data.name, menu.name.text );
		Assert.Equal( data.desc, menu.desc.text );
		Assert.True( menu.hormones.interactable );

		// The option is marked owned without being bought, so picking it must keep buy off.
		menu.btn1NBin[0].GetComponent<BtnData>().owned = true;
		scene.Frame( "211" );
		Assert.False( menu.hormones.interactable );
	}

	[Fact]
	public void BuySpendsAPointAndAdvancesTheTreeOfItsSide()
	{
		HormonesScene scene = Start( 0, 2 );
		HormonesMenu menu = scene.hormonesMenu;
		scene.Frame( "esc" );
		scene.Frame( "112" );
		// Buying 112 spends one of the 2 points and records option 2 as sel1Bin and tier 1 under
		// LVLBIN. It also saves the button as owned, leaves row 1 with only that option
		// interactable and white, and opens all of row 2.
		Assert.Null( scene.Frame( "buy" ) );

		Assert.False( menu.hormones.interactable );
		Assert.Equal( 2, menu.sel1Bin );
		Assert.Equal( 1, menu.lvlBin );
		Assert.Equal( 1, DlgManager.GameKeys.Valuei( "LVLBIN", "value" ) );
		Assert.Equal( 1, DlgManager.GameKeys.Valuei( "HORMONES", "value" ) );
		Assert.Equal( "1", menu.hormoneMeter.text );
		Assert.True( menu.btn1Bin[1].GetComponent<BtnData>().owned );
		Assert.Equal( 1, DlgManager.GameKeys.Valuei( "Button (112)", "owned" ) );
		Assert.Equal( new[] { false, true, false }, Interactable( menu.btn1Bin ) );
		Assert.Equal( Color.white, menu.btn1Bin[1].colors.normalColor );
		Assert.NotEqual( Color.white, menu.btn1Bin[0].colors.normalColor );
		Assert.Equal( new[] { true, true, true }, Interactable( menu.btn2Bin ) );

		// A neutral buy advances only lvlNBin: the male tier stays at 1, and the last point is
		// spent.
		scene.Frame( "213" );
		scene.Frame( "buy" );
		Assert.Equal( 1, menu.lvlNBin );
		Assert.Equal( 3, menu.sel1NBin );
		Assert.Equal( 1, DlgManager.GameKeys.Valuei( "LVLNBIN", "value" ) );
		Assert.Equal( 1, menu.lvlBin );
		Assert.Equal( 0, DlgManager.GameKeys.Valuei( "HORMONES", "value" ) );

		// With 0 points left, buying 122 changes nothing: no selection, tier, ownership or balance
		// moves.
		scene.Frame( "122" );
		scene.Frame( "buy" );
		Assert.Equal( 0, menu.sel2Bin );
		Assert.Equal( 1, menu.lvlBin );
		Assert.False( menu.btn2Bin[1].GetComponent<BtnData>().owned );
		Assert.Equal( 0, DlgManager.GameKeys.Valuei( "HORMONES", "value" ) );
	}

	[Fact]
	public void TiersOpenTheRowsAboveTheChosenOnes()
	{
		HormonesMenu menu = Start( 0, 0 ).hormonesMenu;
		Assert.Equal( new[] { true, true, true }, Interactable( menu.btn1Bin ) );
		Assert.Equal( new[] { false, false, false }, Interactable( menu.btn2Bin ) );
		Assert.Equal( new[] { false, false, false }, Interactable( menu.btn5NBin ) );

		// The fields are set by hand and then redrawn. At tier 7 with option 3 chosen, row 1 stays
		// fully interactable with option 3 white, and row 5 is open.
		menu.lvlBin = 7;
		menu.sel1Bin = 3;
		menu.RenderDisplay();
		Assert.Equal( new[] { true, true, true }, Interactable( menu.btn1Bin ) );
		Assert.Equal( Color.white, menu.btn1Bin[2].colors.normalColor );
		Assert.Equal( new[] { true, true, true }, Interactable( menu.btn5Bin ) );

		HormonesMenu female = Start( 1, 0 ).hormonesMenu;
		// For sex 1 the female rows follow lvlBin and the plain sel fields. Rows 1 to 3 keep only
		// their chosen option, row 4 opens and row 5 stays shut.
		female.lvlBin = 3;
		female.sel1Bin = 1;
		female.sel2Bin = 2;
		female.sel3Bin = 3;
		female.RenderDisplay();
		Assert.Equal( new[] { true, false, false }, Interactable( female.btn1FBin ) );
		Assert.Equal( new[] { false, false, true }, Interactable( female.btn3FBin ) );
		Assert.Equal( new[] { true, true, true }, Interactable( female.btn4FBin ) );
		Assert.Equal( new[] { false, false, false }, Interactable( female.btn5FBin ) );
	}

	[Fact]
	public void ExitAsksTheEngineToQuit()
	{
		HormonesScene scene = Start( 0, 0 );
		scene.Frame( "esc" );
		// Exit gives no refusal and raises the quit flag, which is what ends Program's input loop.
		Assert.Null( scene.Frame( "exit" ) );
		Assert.True( Application.quitRequested );
	}

	[Fact]
	public void AnIdWithNoButtonUnderBoxThrows()
	{
		HormonesScene scene = Start( 0, 1 );
		// Called directly with an id that has no button, ParseChoice throws a
		// NullReferenceException; through Frame the same id is refused before ParseChoice runs.
		Assert.Throws<NullReferenceException>( () => scene.hormonesMenu.ParseChoice( 999 ) );
		Assert.Equal( "nothing clicked: there is no button \"999\"", scene.Frame( "999" ) );
	}
}
