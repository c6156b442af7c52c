/*
 * Runs the game's main menu with Unity's immediate-mode GUI: OnGUI draws one page at a time,
 * chosen by e_page, and each button either switches the page or loads a scene. Start reads the
 * saved options, builds every layout rectangle from the screen size and works out which mini-game
 * cards are unlocked. OnGUI and Update then share those rectangles and the scroll offset. On the
 * mini-games page, Update turns a one-finger drag into horizontal scrolling, snaps the offset to
 * the nearest card when nothing else is moving it, and treats a short tap on the card as a press.
 * The arrow coroutines set right or left while they run so the snapping waits for them, and page
 * changes start coroutines that slide the background down or up.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class mainMenu : MonoBehaviour
{
    /// <summary>
    /// Start swaps this skin's button and label fonts, so the chosen size applies on every page.
    /// </summary>
    public GUISkin mySkin;
    public GUITexture backGround;
    /// <summary>
    /// Indices 0 to 3 are read on the mini-games page, so the array needs at least four textures.
    /// </summary>
    public Texture[] bonusImage;
    public Texture lockedImage;
    public Rect fullMenuRect;
    public Rect menuRect;
    public Rect backRect;
    public Font bigFontLb;
    public Font bigFontBn;
    public Font smallFontLb;
    public Font smallFontBn;

    /// <summary>
    /// Vertical local position of the background as last written by MoveDown or MoveUp. It starts
    /// at 1 so the first MoveDown has distance to cover, and both loops test it to decide when to
    /// stop.
    /// </summary>
    public float bgPos = 1;
    public float startTime;
    public float target;
    public Texture arrow;
    public Texture arrowLeft;
    public bool right = false;
    public bool left = false;
    public Texture dtlImage;
    public Texture skeetImage;
    /// <summary>
    /// Where and when the current touch began; both are compared at touch end to tell a tap from a
    /// swipe.
    /// </summary>
    public Vector2 beganPos = Vector2.zero;
    public float diffPos;
    public float beganTime;
    /// <summary>
    /// Card the mini-games page treats as current, from 0 to 3. It hides the left arrow at 0 and
    /// the right arrow at 3, and it picks the action in Clicked.
    /// </summary>
    public int miniGame;
    public Texture boarderImg;
    public float direction;
    public float fingerPos;

    bool showLocked;
    /// <summary>
    /// These are static, so other scripts can read them through the class, and they keep their
    /// values across scene loads.
    /// </summary>
    public static bool showFPS = false;
    public static bool sound = false;

    /// <summary>
    /// Local best scores shown on the high-score tabs, filled from PlayerPrefs by GetScores.
    /// </summary>
    int DeasyScore = 0;
    int DhardScore = 0;
    int SeasyScore = 0;
    int ShardScore = 0;
    int AScore = 0;
    //  COLLECTIBLES
    int toolbarInt = 0;
    /// <summary>
    /// Tab labels whose positions 0, 1 and 2 match the cases of the toolbar switch in OnGUI.
    /// </summary>
    public string[] toolbarStrings = new string[3] { "Arcade", "DTL", "Skeet" };

    //  HIGH SCORES
    public int maxUsers = 10;
    Vector2 scrollPositionL = Vector2.zero;
    Vector2 scrollPosition = Vector2.zero ;
    Vector2 scrollPositionS = Vector2.zero;
    /// <summary>
    /// Looked up on the same GameObject in Start; the high-score page calls it directly, so that
    /// component must be present.
    /// </summary>
    ServerHiScore obj_serverHiScore;

    //  COLLECTIBLES srollview
    public Vector2 scrollPos = Vector2.zero;

//  OPTIONS
    bool toggleCrosshair = true;
   
 //  END OPTIONS

    bool[] bonusArray;

    /// <summary>
    /// Set in Start to ten percent of the screen width and height; almost every rectangle is a
    /// multiple of these.
    /// </summary>
    public int offsetX;
    public int offsetY;

    /// <summary>
    /// Replaced in Start by half the screen width. It is also the width of one mini-game card, so
    /// card k sits at scroll offset k times groupWidth.
    /// </summary>
    public int groupWidth = 300;
    public int groupHeight = 300;

    /// <summary>
    /// Page being drawn; OnGUI tests it block by block, and Update acts only when it is BONUS.
    /// </summary>
    Menu e_page = Menu.MAIN;

    public virtual void Start()
    {
        // Loads the crosshair option first, so the value applied just below is the saved one.
        GetOptions();

        if (toggleCrosshair)
            aim.crosshair = 0.5f;
        else
            aim.crosshair = 0;

        obj_serverHiScore = GetComponent<ServerHiScore>();
        // Replaces any serialized value, so the three tabs are fixed whatever the inspector holds.
        toolbarStrings = new string[3] { "Arcade", "DTL", "Skeet" };

        // Example for an 800x480 screen: groupHeight 480, groupWidth 400, offsetX 80 and offsetY
        // 48, giving fullMenuRect (80,48,320,384) and menuRect (80,48,320,336).
        groupHeight = Screen.height;
        groupWidth = (int)(Screen.width * 0.5f);
        offsetX = (int)(Screen.width * 0.1f);
        offsetY = (int)(Screen.height * 0.1f);
        fullMenuRect = new Rect(offsetX, offsetY, groupWidth - offsetX, groupHeight - (offsetY * 2));
        menuRect = new Rect(offsetX, offsetY, groupWidth - offsetX, offsetY * 7);
        // With the same screen, the back button sits at (80,408), is 120 wide and 48 high, below
        // the menu area.
        backRect = new Rect(offsetX, offsetY * 8.5f, offsetX * 1.5f, offsetY);

        e_page = Menu.MAIN;

        // Reads bonusArray, so the array must already be allocated by Main.
        Bonus();

        // Screens 400 px or taller get the big fonts, so a 480 px screen uses bigFontBn and a 320
        // px screen uses smallFontBn.
        if (Screen.height > 399)
        {
            mySkin.font = bigFontBn;
            mySkin.label.font = bigFontLb;
        }
        else
        {
            mySkin.font = smallFontBn;
            mySkin.label.font = smallFontLb;
        }
       
    }

 
    public virtual void Update()
    {
        if (e_page == Menu.BONUS)
        {
            // Only exactly one finger is handled. With no touch, control falls to the snapping
            // branch.
            if (Input.touchCount > 0 && Input.touchCount < 2)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    beganPos = Input.GetTouch(0).position;
                    beganTime = Time.time;
                    fingerPos = Input.GetTouch(0).position.x;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    // The offset falls by twice the finger's horizontal motion, so content follows
                    // the finger at double speed: a 10 px move right lowers scrollPos.x by 20.
                    scrollPos.x -= (Input.GetTouch(0).deltaPosition.x * 2);
                    fingerPos = Input.GetTouch(0).position.x;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    // Signed distance: positive when the finger moved left.
                    float diffPos = beganPos.x - Input.GetTouch(0).position.x;
                    float diffTime = Time.time - beganTime;
                    float currentPos = scrollPos.x;

                    // Exact equality only, so a release between cards leaves miniGame as it was,
                    // and the snapping updates it later.
                    if (currentPos == 0)
                        miniGame = 0;
                    else if (currentPos == groupWidth)
                        miniGame = 1;
                    else if (currentPos == groupWidth * 2)
                        miniGame = 2;

                    // Example with groupWidth 400, offsetY 48 and menuRect height 336: the tap
                    // area is x 280, y 144, 240 wide and 240 high.
                    Rect btnRect = new Rect((groupWidth * 0.7f), offsetY * 3, groupWidth * 0.6f, menuRect.height - offsetY * 2);

                    // A tap counts when the finger did not move left by 0.2 px or more, lasted
                    // under 0.2 s and began inside btnRect.
                    if (!(diffPos >= .2f) && !(diffTime >= 0.2f) && btnRect.Contains(beganPos))
                    {
                        Clicked();
                        Debug.Log(miniGame);
                    }
                }
            }

            else if (right == false && left == false)
            {
                // Each band pulls the offset toward a card at 250 px per second: (1, 0.5w) to 0,
                // (0.5w, 1.5w) to w, (1.5w, 2.5w) to 2w and (2.5w, 3w) to 3w, where w is
                // groupWidth. Offsets at or below 1, or exactly on 0.5w, 1.5w or 2.5w, match no
                // band and stay put.
                if (!(scrollPos.x >= groupWidth * 0.5f) && !(scrollPos.x <= 1))
                {
                    // Each step stops on the card's boundary, so the offset lands on it exactly.
                    scrollPos.x = Mathf.MoveTowards(scrollPos.x, 0, 250 * Time.deltaTime);

                    miniGame = 0;
                }
                // Example with w 400: an offset of 250 moves up to 400 and sets miniGame to 1.
                if (!(scrollPos.x <= groupWidth * 0.5f) && !(scrollPos.x >= groupWidth))
                {
                    scrollPos.x = Mathf.MoveTowards(scrollPos.x, groupWidth, 250 * Time.deltaTime);

                    miniGame = 1;
                }

                // The band just past card 1 pulls back down to it.
                if (!(scrollPos.x <= groupWidth) && !(scrollPos.x >= groupWidth * 1.5f))
                {
                    scrollPos.x = Mathf.MoveTowards(scrollPos.x, groupWidth, 250 * Time.deltaTime);

                    miniGame = 1;
                }

                if (!(scrollPos.x <= groupWidth * 1.5f) && !(scrollPos.x >= groupWidth * 2))
                {
                    scrollPos.x = Mathf.MoveTowards(scrollPos.x, groupWidth * 2, 250 * Time.deltaTime);

                    miniGame = 2;
                }

                if (!(scrollPos.x <= groupWidth * 2) && !(scrollPos.x >= groupWidth * 2.5f))
                {
                    scrollPos.x = Mathf.MoveTowards(scrollPos.x, groupWidth * 2, 250 * Time.deltaTime);

                    miniGame = 2;
                }

                // This is the only band that selects card 3.
                if (!(scrollPos.x <= groupWidth * 2.5f) && !(scrollPos.x >= groupWidth * 3))
                {
                    scrollPos.x = Mathf.MoveTowards(scrollPos.x, groupWidth * 3, 250 * Time.deltaTime);

                    miniGame = 3;
                }
            }
           
        }
    }


    /// <summary>
    /// Only card 0 does anything. It loads scene 4 when unlocked and otherwise sets showLocked.
    /// </summary>
    public virtual void Clicked()
    {
        switch (miniGame)
        {
            case 0:
                if (bonusArray[0] == true)
                    Application.LoadLevel(4);
                else
                    showLocked = true;
                break;
            
            case 1:
                break;

            case 2:
                break;

            case 3:
                break;
        }
    }

    /// <summary>
    /// Slides the background's local y toward 0 at one unit per second, so a trip from 1 to 0 takes
    /// about a second.
    /// </summary>
    public virtual IEnumerator MoveDown(float duration)
    {
        target = 0;
        startTime = Time.time;
        while (bgPos > target)
        {
            // Steps from the transform's current y rather than bgPos, so it continues from
            // wherever MoveUp left it.
            bgPos = Mathf.MoveTowards(backGround.transform.localPosition.y, target, 1 * Time.deltaTime);
            var temp = backGround.transform.localPosition;
            temp.y = bgPos;
            backGround.transform.localPosition = temp;
            yield return null;
        }
    }

    /// <summary>
    /// Mirror of MoveDown, with the target at 1 and the loop running while bgPos is below it.
    /// </summary>
    public virtual IEnumerator MoveUp(float duration)
    {
        target = 1;
        startTime = Time.time;

        while (bgPos < target)
        {
            bgPos = Mathf.MoveTowards(backGround.transform.localPosition.y, target, 1 * Time.deltaTime);
            var temp = backGround.transform.localPosition;
            temp.y = bgPos;
            backGround.transform.localPosition = temp;
            yield return null;
        }
    }

    /// <summary>
    /// Adds 300 px per second to the offset until it has advanced 0.6 of a card. With w 400 that is
    /// about 240 px over 0.8 s. Starting at 0, it stops near 240, past 0.5w, so Update then snaps
    /// to 400 and sets miniGame to 1.
    /// </summary>
    public virtual IEnumerator MoveRight()
    {
        float endF = scrollPos.x + groupWidth * 0.6f;
        float amount = scrollPos.x;
        // While true, Update's snapping is skipped, so the slide is not pulled back mid-move.
        right = true;
       
        while (amount < endF)
        {
            scrollPos.x += 300 * Time.deltaTime;
            // Tracks the distance separately from scrollPos.x, which touch dragging can also
            // change.
            amount += 300 * Time.deltaTime;
            yield return null;
        }

        right = false;
    }
    /// <summary>
    /// Mirror of MoveRight, subtracting 0.6 of a card from the offset.
    /// </summary>
    public virtual IEnumerator MoveLeft()
    {
        float endF = scrollPos.x - groupWidth * 0.6f;
        float amount = scrollPos.x;
        left = true;

        while (amount > endF)
        {
            scrollPos.x -= 300 * Time.deltaTime;
            amount -= 300 * Time.deltaTime;
            yield return null;
        }

        left = false;
    }

    public virtual void OnGUI()
    {
        GUI.skin = mySkin;

        #region MAIN
        // Pages are tested one after another in a fixed order, so a page set by an earlier block
        // is drawn in the same pass.
        if (e_page == Menu.MAIN)
        {
           

            GUILayout.BeginArea(menuRect);
            if (GUILayout.Button("New Game"))
            {
                StartCoroutine(MoveDown(1));
                e_page = Menu.NEWGAME;
            }

            if (GUILayout.Button("Options"))
            {
                e_page = Menu.OPTIONS;
                StartCoroutine(MoveDown(1));
            }

            if (GUILayout.Button("High Scores"))
            {
                StartCoroutine(MoveDown(1));
                e_page = Menu.HIGHSCORE;

                // Asks the server component for scores and reloads local ones from PlayerPrefs;
                // ServerScorePage shows LOADING until the server reports it is loaded.
                obj_serverHiScore.GetScores();
                GetScores();
                
            }

            if (GUILayout.Button("Exit"))
            {
                Application.Quit();
            }
            GUILayout.EndArea();
        }
        #endregion

        #region NEW GAME
        if (e_page == Menu.NEWGAME)
        {
            GUILayout.BeginArea(menuRect);

            // The scene index is the only link between the button label and the scene loaded.
            if (GUILayout.Button("Practice"))
                Application.LoadLevel(5);

            if (GUILayout.Button("Simulation"))
            {
                e_page = Menu.SIMULATION;
            }

            if (GUILayout.Button("Arcade"))
                Application.LoadLevel(3);

            if (GUILayout.Button("Mini Games"))
            {
                e_page = Menu.BONUS;
            }

          

            GUILayout.EndArea();

            GUILayout.BeginArea(backRect);
            if (GUILayout.Button("Back"))
            {
                e_page = Menu.MAIN;
                StartCoroutine(MoveUp(1));
            }
            GUILayout.EndArea();

         }
        #endregion


        #region HIGH SCORES
        if (e_page == Menu.HIGHSCORE)
        {
            // Backdrop behind the selected tab's content, drawn before the toolbar.
            GUI.Box(new Rect(groupWidth * .5f, offsetY * 2.5f, groupWidth, offsetY * 5.5f), string.Empty);
            // GUI.Toolbar returns the clicked tab index, 0 to 2, kept across frames in toolbarInt.
            toolbarInt = GUI.Toolbar(new Rect(menuRect.x, menuRect.y, groupWidth, offsetY), toolbarInt, toolbarStrings);

            switch (toolbarInt)
            {
                case 0:
                    GUILayout.BeginArea(new Rect(groupWidth * 0.5f, offsetY * 2.5f, groupWidth - offsetX, offsetY * .9f));
                    GUILayout.BeginHorizontal();
                    GUILayout.Label("Your Best");
                    GUILayout.Box(string.Empty + AScore);
                    GUILayout.EndHorizontal();
                    GUILayout.EndArea();

                    // The server list gets a taller area below the player's own best.
                    GUILayout.BeginArea(new Rect(groupWidth * .5f, offsetY * 3.5f, groupWidth - offsetX * .4f, offsetY * 4));
                    ServerScorePage();
                    GUILayout.EndArea();
                    break;

                case 1:
                    GUILayout.BeginArea(new Rect(groupWidth * 0.5f, offsetY * 4, groupWidth - offsetX, (offsetY * 2.5f)));
                    GUILayout.BeginHorizontal();
                    GUILayout.Label("Easy");
                    GUILayout.Box(string.Empty + DeasyScore + "/25");
                    GUILayout.EndHorizontal();
                    
                    GUILayout.BeginHorizontal();
                    GUILayout.Label("Hard");
                    GUILayout.Box(string.Empty + DhardScore + "/75");
                    GUILayout.EndHorizontal();
                    GUILayout.EndArea();

                    break;

                case 2:
                    GUILayout.BeginArea(new Rect(groupWidth * 0.5f, offsetY * 4, groupWidth - offsetX, (offsetY * 2.5f)));
                    GUILayout.BeginHorizontal();
                    GUILayout.Label("Easy");
                    GUILayout.Box(string.Empty + SeasyScore + "/25");
                    GUILayout.EndHorizontal();
                    
                    GUILayout.BeginHorizontal();
                    GUILayout.Label("Hard");
                    GUILayout.Box(string.Empty + ShardScore + "/25");
                    GUILayout.EndHorizontal();
                    GUILayout.EndArea();
                    break;
            }
            

            GUILayout.BeginArea(backRect);
            if (GUILayout.Button("Back"))
            {
                e_page = Menu.MAIN;
                StartCoroutine(MoveUp(1));
            }
            GUILayout.EndArea();

        }
#endregion

#region BONUS
        // Four cards, each groupWidth wide, laid out in a horizontal scroll view whose offset
        // Update and the arrow coroutines also change.
        if (e_page == Menu.BONUS)
        {
            if (miniGame < 3)
            {
                // Pressing an arrow sets both flags before the coroutine starts, so snapping stops
                // that same frame.
                if (GUI.Button(new Rect(groupWidth * 1.55f, offsetY * 4, offsetY * 1.5f, offsetY * 1.5f), arrow))
                {
                    right = true;
                    left = false;
                    StartCoroutine(MoveRight());
                }
            }

            if (miniGame > 0)
            {
                if (GUI.Button(new Rect((groupWidth * 0.45f) - (offsetY * 1.5f), offsetY * 4, offsetY * 1.5f, offsetY * 1.5f), arrowLeft))
                {
                    left = true;
                    right = false;
                    StartCoroutine(MoveLeft());

                }
            }
          

            GUILayout.BeginArea(new Rect(groupWidth * 0.5f, offsetY * 2, groupWidth, menuRect.height - offsetY));
            // The returned offset is written back into scrollPos, so scrolling done through the
            // GUI also feeds Update.
            scrollPos = GUILayout.BeginScrollView(scrollPos);
            GUILayout.BeginHorizontal();
            // Locked cards carry a tooltip string that the label at the bottom of the page shows
            // on hover.
            if (bonusArray[0] == true)
                GUILayout.Label(new GUIContent(string.Empty, bonusImage[0]), "mini", GUILayout.Width(groupWidth), GUILayout.Height(offsetY * 5));
            else
                GUILayout.Label(new GUIContent(string.Empty, lockedImage, "Score 18 playing Skeet on hard"), "mini", GUILayout.Width(groupWidth), GUILayout.Height(offsetY * 5));

            

            if (bonusArray[1] == true)
                GUILayout.Label(new GUIContent("Crows", bonusImage[1]), GUILayout.Width(groupWidth));
            else
                GUILayout.Label(new GUIContent(string.Empty, bonusImage[1], "In Development"), "mini", GUILayout.Width(groupWidth), GUILayout.Height(offsetY * 5));

            
            if (bonusArray[2] == true)
                GUILayout.Label(new GUIContent("Crows", bonusImage[2]), GUILayout.Width(groupWidth));
            else
                GUILayout.Label(new GUIContent(string.Empty, bonusImage[1], "In Development"), "mini", GUILayout.Width(groupWidth), GUILayout.Height(offsetY * 5));

            
            if (bonusArray[3] == true)
                GUILayout.Label(new GUIContent("Crows", bonusImage[3]), GUILayout.Width(groupWidth));
            else
                GUILayout.Label(new GUIContent(string.Empty, bonusImage[1], "In Development"), "mini", GUILayout.Width(groupWidth), GUILayout.Height(offsetY * 5));

            GUILayout.EndHorizontal();
            GUILayout.EndScrollView();
            GUILayout.EndArea();

            GUILayout.BeginArea(backRect);
            if (GUILayout.Button("Back"))
                e_page = Menu.NEWGAME;
            GUILayout.EndArea();

            // GUI.tooltip holds the text of the control under the pointer this frame, or is empty
            // when there is none.
            GUI.Label(new Rect(groupWidth*.5f, groupHeight - (offsetY*1.5f), groupWidth*.5f, offsetY), GUI.tooltip);
        }
#endregion

#region OPTIONS
        // Toggles are applied live, but they are written to PlayerPrefs only when Back is pressed.
        if (e_page == Menu.OPTIONS)
        {
            GUILayout.BeginArea(menuRect);
            toggleCrosshair = GUILayout.Toggle(toggleCrosshair, "Show Crosshair");

         
            
            // Applied every frame while the page is open, so the crosshair follows the toggle at
            // once.
            if (toggleCrosshair)
                aim.crosshair = 0.5f;
            else
                aim.crosshair = 0;

            showFPS = GUILayout.Toggle(showFPS, "Show FPS");
            sound = GUILayout.Toggle(sound, "Sound");

            GUILayout.EndArea();

            GUILayout.BeginArea(backRect);
            if (GUILayout.Button("Back"))
            {
                // These keys are the ones GetOptions reads back on the next Start.
                PlayerPrefsX.SetBool("sound", sound);
                PlayerPrefsX.SetBool("toggleCrosshair", toggleCrosshair);
                PlayerPrefsX.SetBool("showFPS", showFPS);
                
                StartCoroutine(MoveUp(1));
                e_page = Menu.MAIN;
            }
            GUILayout.EndArea();

        }
#endregion

#region SIMULATION
        if (e_page == Menu.SIMULATION)
        {
            GUILayout.BeginArea(new Rect(offsetX, menuRect.y * 2, (groupWidth - offsetX), (menuRect.height - menuRect.y)));
            GUILayout.Label(skeetImage, GUILayout.Height(offsetY * 4.5f));
            if (GUILayout.Button("Play Skeet"))
                Application.LoadLevel(1);
            GUILayout.EndArea();

            // Second column, starting 10 px past the middle of the screen.
            GUILayout.BeginArea(new Rect(groupWidth + 10, (menuRect.y * 2), (groupWidth - offsetX), (menuRect.height - menuRect.y)));
            GUILayout.Label(dtlImage, GUILayout.Height(offsetY * 4.5f));
            if (GUILayout.Button("Play DTL"))
                Application.LoadLevel(2);
            GUILayout.EndArea();

            GUILayout.BeginArea(backRect);
            if (GUILayout.Button("Back"))
                e_page = Menu.NEWGAME;
            GUILayout.EndArea();
        }
#endregion
    }


    /// <summary>
    /// Unlocks card 0 when the saved Skeet2 score is above 18, so a score of exactly 18 does not
    /// unlock it. The crow check is reached only after that unlock, because every other path
    /// returns first.
    /// </summary>
    public virtual void Bonus()
    {
        //  SKEET SHOOTING ON HARD
        if(PlayerPrefs.HasKey("Skeet2"))
        {
            if(PlayerPrefs.GetInt("Skeet2") > 18)
            {
                bonusArray[0] = true;
            }

            else
                return;
        }
        else
           return;

        //  HUNTING
        if(PlayerPrefs.HasKey("crow"))
        {
            if(PlayerPrefs.GetInt("crow") > 18)
            {
                bonusArray[1] = true;
            }
        }
    }

    /// <summary>
    /// Copies each saved best score into its field, using 0 when the key is absent.
    /// </summary>
    public virtual void GetScores()
    {
        if (PlayerPrefs.HasKey("DTL1"))
            DeasyScore = PlayerPrefs.GetInt("DTL1");
        else
            DeasyScore = 0;

        if (PlayerPrefs.HasKey("DTL2"))
            DhardScore = PlayerPrefs.GetInt("DTL2");
        else
            DhardScore = 0;

        if (PlayerPrefs.HasKey("Skeet1"))
            SeasyScore = PlayerPrefs.GetInt("Skeet1");
        else
            SeasyScore = 0;

        if (PlayerPrefs.HasKey("Skeet2"))
            ShardScore = PlayerPrefs.GetInt("Skeet2");
        else
            ShardScore = 0;

        if (PlayerPrefs.HasKey("Arcade"))
            AScore = PlayerPrefs.GetInt("Arcade");
        else
            AScore = 0;
    }

    #region high score server
    /// <summary>
    /// Lists the server's names and scores once loaded, one numbered row each.
    /// </summary>
    void ServerScorePage()
    {
        if (obj_serverHiScore.IsLoaded())
        {
            int userLength = obj_serverHiScore.GetUserLength();

            // Caps the rows at maxUsers: 25 users with maxUsers 10 show 10 rows.
            if (userLength >= maxUsers)
                userLength = maxUsers;

            scrollPositionS = GUILayout.BeginScrollView(scrollPositionS);
            for (int ctr = 0; ctr < userLength; ctr++)
            {
                GUILayout.BeginHorizontal();
                // Ranks are shown from 1 while indices start at 0.
                GUILayout.Label((ctr + 1).ToString() + ".");
                GUILayout.Label(obj_serverHiScore.GetNameData(ctr));
                GUILayout.Label(string.Empty + obj_serverHiScore.GetScoreData(ctr));
                GUILayout.EndHorizontal();
            }

            GUILayout.EndScrollView();
        }
        else GUILayout.Label("LOADING...");
    }
    #endregion

    /// <summary>
    /// Defaults for missing keys: sound on, crosshair on, FPS display off.
    /// </summary>
    public virtual void GetOptions()
    {
        sound = PlayerPrefsX.GetBool("sound", true);
        toggleCrosshair = PlayerPrefsX.GetBool("toggleCrosshair", true);
        showFPS = PlayerPrefsX.GetBool("showFPS", false);
    }

    /// <summary>
    /// Allocates six unlock flags, all false. Bonus and the mini-games page index into this array.
    /// </summary>
    public virtual void Main()
    {
        bonusArray = new bool[] { false, false, false, false, false, false };
    }
}
