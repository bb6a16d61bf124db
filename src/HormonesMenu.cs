/*
 * Runs an in-game upgrade menu where the player spends hormones to buy one option per tier in two
 * tracks. One track is sex-specific, with two button sets chosen by the saved SEX value; the
 * other, neutral track is shown to everyone. Escape opens and closes the menu through ToggleMenu,
 * which clears the current pick. A button passes a three-digit code to ParseChoice, which loads
 * that button's BtnData into the tooltip. ParseAdvancement then records the option, raises the
 * track level, spends one hormone and redraws. RenderDisplay turns each track's level and choices
 * into which buttons can be clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class HormonesMenu : MonoBehaviour
{
	/// <summary>
	/// lvlBin and lvlNBin count purchases in the sex-specific and neutral tracks. ParseAdvancement
	/// raises each by one per purchase up to 15, and RenderDisplay reads them to decide which tiers
	/// are open.
	/// </summary>
	[Header( "Bindings (ranges of buttons and their current option)" )]
	public int lvlBin, lvlNBin;
	/// <summary>
	/// Read from the SEX game key in ShellStart. RenderDisplay uses the plain btn arrays for 0 and
	/// the F arrays for any other value, while ShellStart hides the plain arrays only when the
	/// value is exactly 1.
	/// </summary>
	public int sex;
	/// <summary>
	/// Cached copy of the HORMONES game key. RenderDisplay reloads it on every call, and
	/// ParseAdvancement spends from it only while it is above 0.
	/// </summary>
	public int hormoneVal;
	/// <summary>
	/// Chosen option per tier, stored as the option digit from ParseChoice and read as 1-based. A
	/// value of 2 keeps the button at index 1 of the matching array, and 0 matches no button.
	/// Fields ending in NBin belong to the neutral track.
	/// </summary>
	public int sel1Bin, sel1NBin;
	public int sel2Bin, sel2NBin;
	public int sel3Bin, sel3NBin;
    public int sel4Bin, sel4NBin;
    public int sel5Bin, sel5NBin;

	[Header( "FEM Bindings" )]
	public Button[] btn1FBin = new Button[0];
	public Button[] btn2FBin = new Button[0];
	public Button[] btn3FBin = new Button[0];
    public Button[] btn4FBin = new Button[0];
    public Button[] btn5FBin = new Button[0];

	[Header( "Bindings" )]
	public Button[] btn1Bin = new Button[0];
	public Button[] btn2Bin = new Button[0];
	public Button[] btn3Bin = new Button[0];
    public Button[] btn4Bin = new Button[0];
    public Button[] btn5Bin = new Button[0];

	[Header( "Neutral Bindings" )]
	public Button[] btn1NBin = new Button[0];
	public Button[] btn2NBin = new Button[0];
	public Button[] btn3NBin = new Button[0];
    public Button[] btn4NBin = new Button[0];
    public Button[] btn5NBin = new Button[0];

	[Header( "Audio" )]
	public AudioClip openSound;
	public AudioClip closeSound;

	[Header( "Menu UI" )]
	public GameObject menu;
	public GameObject box;
	public FirstPersonController fps;
	/// <summary>
	/// name and desc show the BtnData picked last, and hormoneMeter shows hormoneVal as text.
	/// </summary>
	public Text name, desc, hormoneMeter;

	[Header( "Button Interactability" )]
	public Button hormones;
	public BtnData data;

	/// <summary>
	/// Digits of the current pick, set by ParseChoice. A value of -1 in any of them means no pick,
	/// which keeps the buy button off and makes ParseAdvancement do nothing.
	/// </summary>
	private int side, level, option;
	/// <summary>
	/// Menu visibility, flipped by Escape in Update. It starts false, so the first ShellStart
	/// leaves the menu hidden.
	/// </summary>
	private bool _showing;

	/// <summary>
	/// Empty, so no button set is hidden and sex keeps its inspector value until ShellStart runs.
	/// </summary>
	void Start()
    {
    }

	/// <summary>
	/// Sets the menu up from saved state: hides the button set for the other sex, draws the buttons
	/// and applies the current visibility. On a first call this hides the menu and locks the
	/// cursor.
	/// </summary>
	public void ShellStart()
	{
		sex = DlgManager.GameKeys.Valuei( "SEX", "value" );

		// A sex value of 1 deactivates the plain arrays and leaves the F arrays visible. Any other
		// value deactivates the F arrays instead.
		if (sex == 1)
        {
			foreach ( Button btn in btn1Bin )
				btn.gameObject.SetActive( false );

			foreach ( Button btn in btn2Bin )
				btn.gameObject.SetActive( false );

			foreach ( Button btn in btn3Bin )
				btn.gameObject.SetActive( false );

			foreach ( Button btn in btn4Bin )
				btn.gameObject.SetActive( false );

			foreach ( Button btn in btn5Bin )
				btn.gameObject.SetActive( false );
		}

        else
        {
            foreach (Button btn in btn1FBin)
                btn.gameObject.SetActive(false);

            foreach (Button btn in btn2FBin)
                btn.gameObject.SetActive(false);

            foreach (Button btn in btn3FBin)
                btn.gameObject.SetActive(false);

            foreach (Button btn in btn4FBin)
                btn.gameObject.SetActive(false);

            foreach (Button btn in btn5FBin)
                btn.gameObject.SetActive(false);
        }

		RenderDisplay();
		ToggleMenu( _showing );
		hormones.interactable = false;
	}

	// Update is called once per frame
	void Update()
    {
		// Each press flips visibility and plays the matching clip at the main camera's position,
		// so it is heard at full strength by a listener on that camera.
		if ( Input.GetKeyDown( KeyCode.Escape ) )
        {
			_showing = !_showing;
			ToggleMenu( _showing );

			if ( _showing )
				AudioSource.PlayClipAtPoint( openSound, Camera.main.transform.position );
			
            else
				AudioSource.PlayClipAtPoint( closeSound, Camera.main.transform.position );
		}
	}

	/// <summary>
	/// Shows or hides the menu. The pick is cleared on both opening and closing, so a half-made
	/// selection never survives a toggle and the buy button always starts off.
	/// </summary>
	public void ToggleMenu( bool on )
    {
		side = -1;
		level = -1;
		option = -1;

		name.text = string.Empty;
		desc.text = string.Empty;

		hormones.interactable = false;

		menu.SetActive( on );
		// The cursor is locked only while the menu is closed, which frees the mouse to reach the
		// buttons while it is open.
		fps.m_MouseLook.m_cursorIsLocked = !on;

		// Reloads the hormone count and all button states each time the menu is toggled.
		RenderDisplay();
    }

    /// <summary>
    /// Called from ParseChoice and ParseAdvancement, and needs data to hold a BtnData before it
    /// runs.
    /// </summary>
    public void RenderTooltip()
    {
		name.text = data.name;
		desc.text = data.desc;

		// The buy button is turned on only for a complete, unowned selection and off for any
		// other, so picking an owned option after a valid one disables it again.
		if ( side != -1 && level != -1 && option != -1 && !data.owned )
			hormones.interactable = true;
		else
			hormones.interactable = false;
    }

	/// <summary>
	/// Recomputes which buttons can be clicked. All buttons of the active track are enabled first,
	/// then the switch on the level locks tiers. At level n, tiers 1 to n keep only their chosen
	/// button, tier n+1 stays open and later tiers are disabled. From level 5 every tier is fully
	/// open again. A level outside 0 to 15 matches no case and leaves every button enabled.
	/// </summary>
	public void RenderDisplay()
	{
		// The field is overwritten from the game key here, so the stored key and not the field is
		// the source of truth.
		hormoneVal = DlgManager.GameKeys.Valuei( "HORMONES", "value" );
		hormoneMeter.text = hormoneVal.ToString();

		// Neutral buttons are enabled for both sexes here; the switch on lvlNBin at the end
		// narrows them.
		foreach ( Button btn in btn1NBin )
			btn.interactable = true;

		foreach ( Button btn in btn2NBin )
			btn.interactable = true;

		foreach ( Button btn in btn3NBin )
			btn.interactable = true;

        foreach ( Button btn in btn4NBin )
            btn.interactable = true;

        foreach ( Button btn in btn5NBin )
            btn.interactable = true;

        // The test is against 0, so any nonzero sex, not only 1, takes the F branch below.
        if ( sex == 0 ) //male
        {
			// Enabling every tier first lets each case below disable only what must be locked; any
			// button a case skips stays usable.
			foreach ( Button btn in btn1Bin )
				btn.interactable = true;

			foreach ( Button btn in btn2Bin )
				btn.interactable = true;

			foreach ( Button btn in btn3Bin )
				btn.interactable = true;

            foreach ( Button btn in btn4Bin )
                btn.interactable = true;

            foreach ( Button btn in btn5Bin )
                btn.interactable = true;

            switch ( lvlBin )
			{
				// Level 0 means nothing has been bought yet, so only tier 1 stays open.
				case 0:
					foreach ( Button btn in btn2Bin )
						btn.interactable = false;

					foreach ( Button btn in btn3Bin )
						btn.interactable = false;

                    foreach ( Button btn in btn4Bin )
                        btn.interactable = false;

                    foreach ( Button btn in btn5Bin )
                        btn.interactable = false;

                    break;

				case 1:
					// With level 1 and sel1Bin at 2, the button at index 1 stays enabled and turns
					// white, and indexes 0, 2 and later are disabled. Tier 2 is not touched, so it
					// stays open.
					int i1 = 0;
					foreach ( Button btn in btn1Bin )
					{
						if ( i1 != sel1Bin - 1 )
							btn.interactable = false;

						else
						{
							// ColorBlock is a struct, so the changed copy must be assigned back
							// for the white normal color to show.
							var ca = btn.GetComponent<Button>().colors;
							ca.normalColor = Color.white;

							btn.GetComponent<Button>().colors = ca;
						}

						i1++;
					}

					foreach ( Button btn in btn3Bin )
						btn.interactable = false;

                    foreach ( Button btn in btn4Bin )
                        btn.interactable = false;

                    foreach ( Button btn in btn5Bin )
                        btn.interactable = false;

                    break;

				// Level 2: tiers 1 and 2 keep only their chosen buttons, tier 3 stays open, and
				// tiers 4 and 5 are locked.
				case 2:
					int i2 = 0;
					foreach ( Button btn in btn1Bin )
					{
						if ( i2 != sel1Bin - 1 )
							btn.interactable = false;

						else
						{
							var ca = btn.GetComponent<Button>().colors;
							ca.normalColor = Color.white;

							btn.GetComponent<Button>().colors = ca;
						}

						i2++;
					}

					int i3 = 0;
					foreach ( Button btn in btn2Bin )
					{
						if ( i3 != sel2Bin - 1 )
							btn.interactable = false;

						else
						{
							var ca = btn.GetComponent<Button>().colors;
							ca.normalColor = Color.white;

							btn.GetComponent<Button>().colors = ca;
						}

						i3++;
					}

                    foreach ( Button btn in btn4Bin )
                        btn.interactable = false;

                    foreach ( Button btn in btn5Bin )
                        btn.interactable = false;

                    break;

				// Level 3: tiers 1 to 3 are locked to their choices, tier 4 is open and tier 5 is
				// locked.
				case 3:
					int i4 = 0;
					foreach ( Button btn in btn1Bin )
					{
						if ( i4 != sel1Bin - 1 )
							btn.interactable = false;

						else
						{
							var ca = btn.GetComponent<Button>().colors;
							ca.normalColor = Color.white;

							btn.GetComponent<Button>().colors = ca;
						}

						i4++;
					}

					int i5 = 0;
					foreach ( Button btn in btn2Bin )
					{
						if ( i5 != sel2Bin - 1 )
							btn.interactable = false;

						else
						{
							var ca = btn.GetComponent<Button>().colors;
							ca.normalColor = Color.white;

							btn.GetComponent<Button>().colors = ca;
						}

						i5++;
					}

					int i6 = 0;
					foreach ( Button btn in btn3Bin )
					{
						if ( i6 != sel3Bin - 1 )
							btn.interactable = false;

						else
						{
							var ca = btn.GetComponent<Button>().colors;
							ca.normalColor = Color.white;

							btn.GetComponent<Button>().colors = ca;
						}

						i6++;
					}

                    foreach ( Button btn in btn5Bin )
                        btn.interactable = false;

                    break;

                // Level 4: tiers 1 to 4 are locked to their choices; tier 5 is not touched, so it
                // stays open.
                case 4:
                    int i7 = 0;
                    foreach ( Button btn in btn1Bin )
                    {
                        if ( i7 != sel1Bin - 1 )
                            btn.interactable = false;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        i7++;
                    }

                    int i8 = 0;
                    foreach ( Button btn in btn2Bin )
                    {
                        if ( i8 != sel2Bin - 1 )
                            btn.interactable = false;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        i8++;
                    }

                    int i9 = 0;
                    foreach ( Button btn in btn3Bin )
                    {
                        if ( i9 != sel3Bin - 1 )
                            btn.interactable = false;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        i9++;
                    }

                    int i10 = 0;
                    foreach ( Button btn in btn4Bin )
                    {
                        if ( i10 != sel4Bin - 1 )
                            btn.interactable = false;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        i10++;
                    }
                    
                    break;

				// Levels 5 to 15 set every non-chosen button interactable again and only recolor
				// the chosen one white, so every tier stays open. 15 is the cap that
				// ParseAdvancement keeps to.
				case 5:
				case 6:
				case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                    int j1 = 0;
                    foreach ( Button btn in btn1Bin )
                    {
                        // The chosen button was already enabled by the loop above, so only the
                        // others need setting here.
                        if ( j1 != sel1Bin - 1 )
                            btn.interactable = true;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        j1++;
                    }

                    int j2 = 0;
                    foreach ( Button btn in btn2Bin )
                    {
                        if ( j2 != sel2Bin - 1 )
                            btn.interactable = true;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        j2++;
                    }

                    int j3 = 0;
                    foreach ( Button btn in btn3Bin )
                    {
                        if ( j3 != sel3Bin - 1 )
                            btn.interactable = true;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        j3++;
                    }

                    int j4 = 0;
                    foreach ( Button btn in btn4Bin )
                    {
                        if ( j4 != sel4Bin - 1 )
                            btn.interactable = true;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        j4++;
                    }

                    int j5 = 0;
                    foreach ( Button btn in btn5Bin )
                    {
                        if ( j5 != sel5Bin - 1 )
                            btn.interactable = true;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        j5++;
                    }
                    
                    break;
			}
		}

        else //female
        {
			// Same tier rules as the branch above, applied to the F arrays while still reading
			// lvlBin and the shared plain selection fields.
			foreach ( Button btn in btn1FBin )
				btn.interactable = true;

			foreach ( Button btn in btn2FBin )
				btn.interactable = true;

			foreach ( Button btn in btn3FBin )
				btn.interactable = true;

            foreach ( Button btn in btn4FBin )
                btn.interactable = true;

            foreach ( Button btn in btn5FBin )
                btn.interactable = true;

            switch ( lvlBin )
			{
				// Level 0: only the first F tier stays open.
				case 0:
					foreach ( Button btn in btn2FBin )
						btn.interactable = false;

					foreach ( Button btn in btn3FBin )
						btn.interactable = false;

                    foreach ( Button btn in btn4FBin )
                        btn.interactable = false;

                    foreach ( Button btn in btn5FBin )
                        btn.interactable = false;

                    break;

				// Level 1: the first F tier keeps only its chosen button, the second stays open
				// and the rest are locked.
				case 1:
					int i1 = 0;
					foreach ( Button btn in btn1FBin )
					{
						if ( i1 != sel1Bin - 1 )
							btn.interactable = false;

						else
						{
							var ca = btn.GetComponent<Button>().colors;
							ca.normalColor = Color.white;

							btn.GetComponent<Button>().colors = ca;
						}

						i1++;
					}

					foreach ( Button btn in btn3FBin )
						btn.interactable = false;

                    foreach ( Button btn in btn4FBin )
                        btn.interactable = false;

                    foreach ( Button btn in btn5FBin )
                        btn.interactable = false;

                    break;

				// Level 2: the first two F tiers are locked to their choices and the third is
				// open.
				case 2:
					int i2 = 0;
					foreach ( Button btn in btn1FBin )
					{
						if ( i2 != sel1Bin - 1 )
							btn.interactable = false;

						else
						{
							var ca = btn.GetComponent<Button>().colors;
							ca.normalColor = Color.white;

							btn.GetComponent<Button>().colors = ca;
						}

						i2++;
					}

					int i3 = 0;
					foreach ( Button btn in btn2FBin )
					{
						if ( i3 != sel2Bin - 1 )
							btn.interactable = false;

						else
						{
							var ca = btn.GetComponent<Button>().colors;
							ca.normalColor = Color.white;

							btn.GetComponent<Button>().colors = ca;
						}

						i3++;
					}

                    foreach ( Button btn in btn4FBin )
                        btn.interactable = false;

                    foreach ( Button btn in btn5FBin )
                        btn.interactable = false;

                    break;

				// Level 3: three F tiers are locked to their choices, tier 4 is open and tier 5 is
				// locked.
				case 3:
					int i4 = 0;
					foreach ( Button btn in btn1FBin )
					{
						if ( i4 != sel1Bin - 1 )
							btn.interactable = false;

						else
						{
							var ca = btn.GetComponent<Button>().colors;
							ca.normalColor = Color.white;

							btn.GetComponent<Button>().colors = ca;
						}

						i4++;
					}

					int i5 = 0;
					foreach ( Button btn in btn2FBin )
					{
						if ( i5 != sel2Bin - 1 )
							btn.interactable = false;

						else
						{
							var ca = btn.GetComponent<Button>().colors;
							ca.normalColor = Color.white;

							btn.GetComponent<Button>().colors = ca;
						}

						i5++;
					}

					int i6 = 0;
					foreach ( Button btn in btn3FBin )
					{
						if ( i6 != sel3Bin - 1 )
							btn.interactable = false;

						else
						{
							var ca = btn.GetComponent<Button>().colors;
							ca.normalColor = Color.white;

							btn.GetComponent<Button>().colors = ca;
						}

						i6++;
					}

                    foreach ( Button btn in btn5FBin )
                        btn.interactable = false;

                    break;

                // Level 4: four F tiers are locked to their choices, and tier 5 is left open.
                case 4:
                    int i7 = 0;
                    foreach ( Button btn in btn1FBin )
                    {
                        if ( i7 != sel1Bin - 1 )
                            btn.interactable = false;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        i7++;
                    }

                    int i8 = 0;
                    foreach ( Button btn in btn2FBin )
                    {
                        if ( i8 != sel2Bin - 1 )
                            btn.interactable = false;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        i8++;
                    }

                    int i9 = 0;
                    foreach ( Button btn in btn3FBin )
                    {
                        if ( i9 != sel3Bin - 1 )
                            btn.interactable = false;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        i9++;
                    }

                    int i10 = 0;
                    foreach ( Button btn in btn4FBin )
                    {
                        if ( i10 != sel4Bin - 1 )
                            btn.interactable = false;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        i10++;
                    }

                    break;

                // Levels 5 to 15 reopen every F button, marking each chosen one white.
                case 5:
				case 6:
				case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                    int j1 = 0;
                    foreach ( Button btn in btn1FBin )
                    {
                        if ( j1 != sel1Bin - 1 )
                            btn.interactable = true;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        j1++;
                    }

                    int j2 = 0;
                    foreach ( Button btn in btn2FBin )
                    {
                        if ( j2 != sel2Bin - 1 )
                            btn.interactable = true;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        j2++;
                    }

                    int j3 = 0;
                    foreach ( Button btn in btn3FBin )
                    {
                        if ( j3 != sel3Bin - 1 )
                            btn.interactable = true;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        j3++;
                    }

                    int j4 = 0;
                    foreach ( Button btn in btn4FBin )
                    {
                        if ( j4 != sel4Bin - 1 )
                            btn.interactable = true;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        j4++;
                    }

                    int j5 = 0;
                    foreach ( Button btn in btn5FBin )
                    {
                        if ( j5 != sel5Bin - 1 )
                            btn.interactable = true;

                        else
                        {
                            var ca = btn.GetComponent<Button>().colors;
                            ca.normalColor = Color.white;

                            btn.GetComponent<Button>().colors = ca;
                        }

                        j5++;
                    }
                    
                    break;
			}
		}

		// The neutral track is narrowed after the sex branch, using its own level, so the two
		// tracks unlock independently of each other.
		switch ( lvlNBin )
		{
			// Neutral level 0: only neutral tier 1 stays open.
			case 0:
				foreach ( Button btn in btn2NBin )
					btn.interactable = false;

				foreach ( Button btn in btn3NBin )
					btn.interactable = false;

                foreach ( Button btn in btn4NBin )
                    btn.interactable = false;

                foreach ( Button btn in btn5NBin )
                    btn.interactable = false;

                break;

			// For example, with sel1NBin at 1 only index 0 of neutral tier 1 stays enabled, and
			// neutral tier 2 opens.
			case 1:
				int i1 = 0;
				foreach ( Button btn in btn1NBin )
				{
					if ( i1 != sel1NBin - 1 )
						btn.interactable = false;

					else
					{
						var ca = btn.GetComponent<Button>().colors;
						ca.normalColor = Color.white;

						btn.GetComponent<Button>().colors = ca;
					}

					i1++;
				}

				foreach ( Button btn in btn3NBin )
					btn.interactable = false;

                foreach ( Button btn in btn4NBin )
                    btn.interactable = false;

                foreach ( Button btn in btn5NBin )
                    btn.interactable = false;

                break;

			case 2:
				int i2 = 0;
				foreach ( Button btn in btn1NBin )
				{
					if ( i2 != sel1NBin - 1 )
						btn.interactable = false;

					else
					{
						var ca = btn.GetComponent<Button>().colors;
						ca.normalColor = Color.white;

						btn.GetComponent<Button>().colors = ca;
					}

					i2++;
				}

				int i3 = 0;
				foreach ( Button btn in btn2NBin )
				{
					if ( i3 != sel2NBin - 1 )
						btn.interactable = false;

					else
					{
						var ca = btn.GetComponent<Button>().colors;
						ca.normalColor = Color.white;

						btn.GetComponent<Button>().colors = ca;
					}

					i3++;
				}

                foreach ( Button btn in btn4NBin )
                    btn.interactable = false;

                foreach ( Button btn in btn5NBin )
                    btn.interactable = false;

                break;

			case 3:
				int i4 = 0;
				foreach ( Button btn in btn1NBin )
				{
					if ( i4 != sel1NBin - 1 )
						btn.interactable = false;

					else
					{
						var ca = btn.GetComponent<Button>().colors;
						ca.normalColor = Color.white;

						btn.GetComponent<Button>().colors = ca;
					}

					i4++;
				}

				int i5 = 0;
				foreach ( Button btn in btn2NBin )
				{
					if ( i5 != sel2NBin - 1 )
						btn.interactable = false;

					else
					{
						var ca = btn.GetComponent<Button>().colors;
						ca.normalColor = Color.white;

						btn.GetComponent<Button>().colors = ca;
					}

					i5++;
				}

				int i6 = 0;
				foreach ( Button btn in btn3NBin )
				{
					if ( i6 != sel3NBin - 1 )
						btn.interactable = false;

					else
					{
						var ca = btn.GetComponent<Button>().colors;
						ca.normalColor = Color.white;

						btn.GetComponent<Button>().colors = ca;
					}

					i6++;
				}

                foreach ( Button btn in btn5NBin )
                    btn.interactable = false;

                break;

            // Neutral level 4: tiers 1 to 4 are locked to their choices, and tier 5 stays open
            // because it is not touched.
            case 4:
                int i7 = 0;
                foreach ( Button btn in btn1NBin )
                {
                    if ( i7 != sel1NBin - 1 )
                        btn.interactable = false;

                    else
                    {
                        var ca = btn.GetComponent<Button>().colors;
                        ca.normalColor = Color.white;

                        btn.GetComponent<Button>().colors = ca;
                    }

                    i7++;
                }

                int i8 = 0;
                foreach ( Button btn in btn2NBin )
                {
                    if ( i8 != sel2NBin - 1 )
                        btn.interactable = false;

                    else
                    {
                        var ca = btn.GetComponent<Button>().colors;
                        ca.normalColor = Color.white;

                        btn.GetComponent<Button>().colors = ca;
                    }

                    i8++;
                }

                int i9 = 0;
                foreach ( Button btn in btn3NBin )
                {
                    if ( i9 != sel3NBin - 1 )
                        btn.interactable = false;

                    else
                    {
                        var ca = btn.GetComponent<Button>().colors;
                        ca.normalColor = Color.white;

                        btn.GetComponent<Button>().colors = ca;
                    }

                    i9++;
                }

                int i10 = 0;
                foreach ( Button btn in btn4NBin )
                {
                    if ( i10 != sel4NBin - 1 )
                        btn.interactable = false;

                    else
                    {
                        var ca = btn.GetComponent<Button>().colors;
                        ca.normalColor = Color.white;

                        btn.GetComponent<Button>().colors = ca;
                    }

                    i10++;
                }
                
                break;

			// Neutral levels 5 to 15 reopen every neutral button and recolor the chosen ones
			// white.
			case 5:
			case 6:
			case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
                int k1 = 0;
                foreach ( Button btn in btn1NBin )
                {
                    if ( k1 != sel1NBin - 1 )
                        btn.interactable = true;

                    else
                    {
                        var ca = btn.GetComponent<Button>().colors;
                        ca.normalColor = Color.white;

                        btn.GetComponent<Button>().colors = ca;
                    }

                    k1++;
                }

                int k2 = 0;
                foreach ( Button btn in btn2NBin )
                {
                    if ( k2 != sel2NBin - 1 )
                        btn.interactable = true;

                    else
                    {
                        var ca = btn.GetComponent<Button>().colors;
                        ca.normalColor = Color.white;

                        btn.GetComponent<Button>().colors = ca;
                    }

                    k2++;
                }

                int k3 = 0;
                foreach ( Button btn in btn3NBin )
                {
                    if ( k3 != sel3NBin - 1 )
                        btn.interactable = true;

                    else
                    {
                        var ca = btn.GetComponent<Button>().colors;
                        ca.normalColor = Color.white;

                        btn.GetComponent<Button>().colors = ca;
                    }

                    k3++;
                }

                int k4 = 0;
                foreach ( Button btn in btn4NBin )
                {
                    if ( k4 != sel4NBin - 1 )
                        btn.interactable = true;

                    else
                    {
                        var ca = btn.GetComponent<Button>().colors;
                        ca.normalColor = Color.white;

                        btn.GetComponent<Button>().colors = ca;
                    }

                    k4++;
                }

                int k5 = 0;
                foreach ( Button btn in btn5NBin )
                {
                    if ( k5 != sel5NBin - 1 )
                        btn.interactable = true;

                    else
                    {
                        var ca = btn.GetComponent<Button>().colors;
                        ca.normalColor = Color.white;

                        btn.GetComponent<Button>().colors = ca;
                    }

                    k5++;
                }
                
                break;
		}
	}

    /// <summary>
    /// Splits a three-digit button code into side, level and option, one digit each, so 213 gives
    /// side 2, level 1 and option 3. With fewer than three digits Substring throws. A negative
    /// value puts a minus sign in the first digit, which int.Parse rejects. Any digits after the
    /// third are ignored.
    /// </summary>
    public void ParseChoice( int val )
    {
		side = int.Parse( val.ToString().Substring( 0, 1 ) );
		level = int.Parse( val.ToString().Substring( 1, 1 ) );
		option = int.Parse( val.ToString().Substring( 2, 1 ) );

		// The ints are joined as text, not added, so 213 looks for a child of box named Button
		// (213). If no such child exists, the gameObject access throws.
		data = box.transform.Find( "Button (" + side + level + option + ")" ).gameObject.GetComponent<BtnData>();

		// Picking only fills the tooltip and sets the buy button; nothing is bought until
		// ParseAdvancement runs.
		RenderTooltip();
    }

	/// <summary>
	/// Buys the current pick. It needs a full pick, an option that is not already owned and at
	/// least one hormone; without all three it does nothing.
	/// </summary>
	public void ParseAdvancement()
	{
		if ( side != -1 && level != -1 && option != -1 && !data.owned && hormoneVal > 0 )
		{
			// Sides 1 and 3 both feed the sex-specific track and side 2 feeds the neutral one. Any
			// other side changes no track, yet a hormone is still spent and the option is still
			// marked owned.
			switch ( side )
			{
				case 1:
				case 3:
					// The level digit chooses which selection field records the option. A level
					// outside 1 to 5 records nothing, yet lvlBin still rises below.
					switch ( level )
					{
						case 1:
							sel1Bin = option;
							break;

						case 2:
							sel2Bin = option;
							break;

						case 3:
							sel3Bin = option;
							break;
						case 4:
							sel4Bin = option;
							break;
						case 5:
							sel5Bin = option;
							break;
					}

					// The track level rises by one per purchase, whichever tier was bought, and
					// stops at 15, the highest case RenderDisplay handles. For example, 14 becomes
					// 15 and then stays at 15.
					if ( lvlBin != 15 )
						lvlBin++;

					// Saved under LVLBIN. Within this class the key is only written; lvlBin is
					// never reloaded from it.
					DlgManager.GameKeys.Seti( "LVLBIN", lvlBin, "value" );

					break;

				case 2:
					// The neutral track follows the same rules with its own fields.
					switch ( level )
					{
						case 1:
							sel1NBin = option;
							break;

						case 2:
							sel2NBin = option;
							break;

						case 3:
							sel3NBin = option;
							break;
						case 4:
							sel4NBin = option;
							break;
						case 5:
							sel5NBin = option;
							break;
					}

					if ( lvlNBin != 15 )
						lvlNBin++;

					// Saved under LVLNBIN, which this class never reads back either.
					DlgManager.GameKeys.Seti( "LVLNBIN", lvlNBin, "value" );

					break;
			}

			// hormoneVal was checked to be above 0, so it cannot drop below 0 here. The new value
			// goes to HORMONES, which RenderDisplay reads straight back.
			hormoneVal--;
			DlgManager.GameKeys.Seti( "HORMONES", hormoneVal, "value" );

			// The redraw comes after the level and selection changes, so the bought tier locks to
			// its choice and the next tier opens.
			RenderDisplay();
			data.owned = true;
			data.ApplyChanges();

			// RenderTooltip runs after data.owned is set, so the buy button turns off for the
			// option just bought.
			RenderTooltip();
		}
	}

	public void ExitGame()
	{
		// Application.Quit has no effect in the Unity editor; it closes only a built player.
		Application.Quit();
	}
}
