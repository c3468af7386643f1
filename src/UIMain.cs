/*
 * Runs the menus, ball selector, in-game HUD, scoring and leaderboard submission of a
 * flick-kicking game from one MonoBehaviour whose public methods are wired to buttons and game
 * events. Awake loads the saved name, email, industry and scores from PlayerPrefs and hides
 * everything, and Start then shows the main menu. ButtonPlay opens the selector, GameStart hands
 * the chosen ball to FlickManager, and BallHit, BallScore and BallMiss change the score and
 * remaining balls until GameOver saves totals and unlock flags and, on a new high score, posts it
 * to a leaderboard web service. Update animates the result icons, wind indicator, tutorial hand
 * and score pulse every frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.Mail;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using System;

[Serializable]
public class UIMain : MonoBehaviour {

    public GameObject game;
    public GameObject cam;
    public GameObject cam_selector;
    //UI BUTTONS
    public GameObject logo;
    public GameObject button_play;
    public GameObject button_leaderboard;
    public GameObject button_submit;
    public GameObject button_social;
    public GameObject button_industry;

    public GameObject panel_leaderboard;
    public GameObject panel_social;
    public GameObject panel_selector;
    public GameObject panel_submit;
    public GameObject panel_industry;
    public GameObject panel_pause;
    public GameObject panel_balls;
    public GameObject panel_game_over;

    public GameObject input_email;
    public GameObject input_name;
    public GameObject input_industry;
    public GameObject text_submit_message;
    public GameObject image_locked;
    public GameObject image_bg;

    public Sprite pixel_red;
    public Sprite pixel_gray;
    public Sprite pixel_yellow;

    //TOP
    public GameObject button_pause;
    public GameObject text_score;
    public GameObject text_scored;
    public GameObject text_scored_bg;
    public GameObject text_scored_value;
    public GameObject text_scored_pause;
    public GameObject text_scored_value_pause;
    public GameObject image_wind;
    public GameObject image_wind_rotate;
    public GameObject image_wind_arrow;
    public GameObject text_wind;

    public GameObject button_quit;
    public GameObject text_sending;

    //NON UI
    public GameObject hand;
    public GameObject arrow;
    public GameObject icon_good;
    public GameObject icon_perfect;
    public GameObject icon_missed;
    /// <summary>
    /// One fade step is shared by all three result icons. Its sign flips each time an icon's alpha
    /// goes above 1 or below 0, so an icon fades in and then back out. An icon shown while another
    /// is mid-fade picks up whatever direction is current.
    /// </summary>
    float icon_goal_fade = 0.025f;
    int icon_goal;

    public GameObject sensor_miss;

    public AudioClip audio_success;
    public AudioClip audio_fail;

    /// <summary>
    /// balls are the selector preview models and game_balls are the matching gameplay prefabs, both
    /// indexed by selected_ball, so they must have the same length and order. play_balls are the
    /// remaining-ball icons.
    /// </summary>
    public GameObject[] balls;
    public GameObject[] game_balls;
    public GameObject[] play_balls;
    /// <summary>
    /// The three leaderboard arrays are parallel: index x holds the name, score and row background
    /// of the x-th entry returned by the server.
    /// </summary>
    public GameObject[] leaderboard_names;
    public GameObject[] leaderboard_scores;
    public GameObject[] leaderboard_rows;
    public GameObject[] industries;

    bool logo_move = true;
    bool hide;
    bool show;

    string button_clicked = string.Empty;

    /// <summary>
    /// Index into balls and game_balls, kept within 0..balls.Length-1 by the selector buttons.
    /// </summary>
    int selected_ball;

    string leaderboard_name = string.Empty;
    string leaderboard_email = string.Empty;

    /// <summary>
    /// 1-based index into industries (matched as i + 1). 28 is the option whose name comes from the
    /// free-text input_industry field.
    /// </summary>
    int leaderboard_industry;
    string leaderboard_industry_name = string.Empty;

    /// <summary>
    /// Stays true until a saved name and email are found in Awake or the submit panel is dismissed
    /// once.
    /// </summary>
    bool first_run = true;

    /// <summary>
    /// score is the current game only. high_score is persisted per player. total_score accumulates
    /// across games, is saved at game over and drives ball unlocks.
    /// </summary>
    int score;
    int high_score;
    int total_score;

    bool scored;
    bool locked;
    /// <summary>
    /// Remaining balls. It starts at 3, grows by one per three hits up to play_balls.Length, and
    /// the game ends when it reaches 0.
    /// </summary>
    int ball_count = 3;
    /// <summary>
    /// Streak of successful kicks. Every third one awards a ball and resets it, and a miss sets it
    /// back to 0.
    /// </summary>
    int hits = 0;
    /// <summary>
    /// Frame counter for the score pulse: 0 means idle, and 1..15 means the text is still growing.
    /// </summary>
    int grow_score = 0;
    /// <summary>
    /// Resting local y of the tutorial hand. Update sweeps the hand from here to 300 units above
    /// it.
    /// </summary>
    int hand_y;
    /// <summary>
    /// Number of completed hand sweeps, used to stop the tutorial after a few repeats.
    /// </summary>
    int hand_count = 0;

    /// <summary>
    /// Starts the camera's audio and hides all gameplay and menu UI. Start re-shows the menu on the
    /// next step.
    /// </summary>
    public virtual void Awake() {
        cam.GetComponent<AudioSource>().Play();

        game.SetActive(false);
        button_play.SetActive(false);
        button_leaderboard.SetActive(false);
        button_social.SetActive(false);
        button_submit.SetActive(false);
        button_pause.SetActive(false);

        text_score.SetActive(false);

        image_wind.SetActive(false);
        text_wind.SetActive(false);

        panel_balls.SetActive(false);

        // GetString returns an empty string for a missing key, so on a first launch the name and
        // email are empty.
        leaderboard_name = PlayerPrefs.GetString("leaderboard_name");
        leaderboard_email = PlayerPrefs.GetString("leaderboard_email");
        leaderboard_industry = PlayerPrefs.GetInt("leaderboard_industry");
        leaderboard_industry_name = PlayerPrefs.GetString("leaderboard_industry_name");

        // Without a saved name or email, the submit form opens over the menu with the free-text
        // industry field hidden.
        if (leaderboard_name == string.Empty || leaderboard_email == string.Empty) {
            panel_submit.SetActive(true);
            input_industry.SetActive(false);
        }else
            first_run = false;
        // Writes 0, the value SelectorUpdate treats as unlocked, for every ball index on each
        // launch, so every ball is selectable.
        for (var i = 0; i < balls.Length; i++)
            PlayerPrefs.SetInt("locked_" + i, 0);
        PlayerPrefs.SetInt("locked_0", 0);

        high_score = PlayerPrefs.GetInt("high_score");
        total_score = PlayerPrefs.GetInt("total_score");

        // The hand's starting height must be captured before Update starts moving it.
        hand_y = (int)hand.transform.localPosition.y;
    }

    /// <summary>
    /// Shows the menu buttons that Awake hid, before the first Update runs.
    /// </summary>
    public virtual void Start() {
        button_play.SetActive(true);
        button_leaderboard.SetActive(true);
        button_submit.SetActive(true);
        button_social.SetActive(true);
    }

    public virtual void Update() {
        // The good icon only fades while the perfect icon is hidden. Example with a step of 0.025:
        // BallHit sets alpha to 1, the next frame gives 1.025 and flips the step negative, and
        // about 41 frames later alpha drops below 0, so the icon is hidden and the step turns
        // positive again.
        if (icon_good.active == true && icon_perfect.active == false) {
            float alpha = icon_good.GetComponent<Image>().color.a + icon_goal_fade;
            Color oldColor = icon_good.GetComponent<Image>().color;
            oldColor.a = alpha;
            icon_good.GetComponent<Image>().color = oldColor;

            if (icon_good.GetComponent<Image>().color.a > 1)
                icon_goal_fade = -icon_goal_fade;

            if (icon_good.GetComponent<Image>().color.a < 0) {
                icon_good.SetActive(false);
                icon_goal_fade = -icon_goal_fade;
            }
        }
        if (icon_perfect.active == true) {
            float alpha = icon_perfect.GetComponent<Image>().color.a + icon_goal_fade;
            Color oldColor = icon_perfect.GetComponent<Image>().color;
            oldColor.a = alpha;
            icon_perfect.GetComponent<Image>().color = oldColor;

            if (icon_perfect.GetComponent<Image>().color.a > 1)
                icon_goal_fade = -icon_goal_fade;

            if (icon_perfect.GetComponent<Image>().color.a < 0) {
                icon_perfect.SetActive(false);
                icon_goal_fade = -icon_goal_fade;
            }
        }
        if (icon_missed.active == true) {
            float alpha = icon_missed.GetComponent<Image>().color.a + icon_goal_fade;
            Color oldColor = icon_missed.GetComponent<Image>().color;
            oldColor.a = alpha;
            icon_missed.GetComponent<Image>().color = oldColor;

            if (icon_missed.GetComponent<Image>().color.a > 1)
                icon_goal_fade = -icon_goal_fade;

            if (icon_missed.GetComponent<Image>().color.a < 0) {
                icon_missed.SetActive(false);
                icon_goal_fade = -icon_goal_fade;
            }
        }

        // The wind is rounded to whole units so the dial and label show integers.
        int wind = Mathf.RoundToInt(game.GetComponent<FlickManager>().hWindValue);

        // Rotate is relative, so the dial spins by -wind degrees every frame: faster in stronger
        // wind, and in the direction opposite to its sign.
        image_wind_rotate.transform.Rotate(new Vector3(0, 0, (wind * -1)));
        // The label shows only the magnitude, and the arrow below shows the direction.
        text_wind.GetComponent<Text>().text = Mathf.Abs(wind).ToString();

        // The arrow's orientation depends on the sign of the wind, and it is hidden when there is
        // no wind.
        if (wind < 0) {
            Quaternion inspector_rot = image_wind_arrow.transform.rotation;
            inspector_rot.z = 0;
            image_wind_arrow.transform.rotation = inspector_rot;
            image_wind_arrow.active = true;
        } else if (wind > 0) {
            Quaternion inspector_rot = image_wind_arrow.transform.rotation;
            inspector_rot.z = 180;
            image_wind_arrow.transform.rotation = inspector_rot;
            image_wind_arrow.active = true;
        } else {
            image_wind_arrow.active = false;
        }

        // The tutorial hand hides itself once a ball is in flight or the game is paused.
        if (hand.active == true) {
            if (game.GetComponent<FlickManager>().ballInTheAir ||
                Time.timeScale == 0) {
                hand.SetActive(false);
                arrow.SetActive(false);
            }
            // The hand rises 4 units per frame, about 75 frames for the 300-unit sweep, then snaps
            // back and counts the sweep. hand_count goes 0→1→2→3 on the first three resets, so the
            // hand hides on the fourth reset.
            if (hand.transform.localPosition.y < (hand_y + 300)) {
                float y = hand.transform.localPosition.y + 4;

                Vector3 new_pos = hand.transform.localPosition;
                new_pos.y = y;
                hand.transform.localPosition = new_pos;
            } else {
                if(hand_count > 2){
                    hand.SetActive(false);
                    arrow.SetActive(false);
                }
                Vector3 new_pos = hand.transform.localPosition;
                new_pos.y = hand_y;
                hand.transform.localPosition = new_pos;
                hand_count++;
            }

        }

        // The score text grows by 0.02 on each axis per frame from grow_score 1 to 15, which is 15
        // frames and about +0.3. When the counter passes 15, the scale snaps back to 1. A new
        // score mid-pulse restarts the counter without resetting the scale.
        if (grow_score > 0) {
            float x = text_score.transform.localScale.x + 0.02f;
            Vector3 score_scale = text_score.transform.localScale;
            score_scale.x = x;
            text_score.transform.localScale = score_scale;
            float y = text_score.transform.localScale.y + 0.02f;
            score_scale = text_score.transform.localScale;
            score_scale.y = y;
            text_score.transform.localScale = score_scale;
            grow_score++;
            if (grow_score > 15) {
                grow_score = 0;
                x = 1;
                score_scale = text_score.transform.localScale;
                score_scale.x = x;
                text_score.transform.localScale = score_scale;
                y = 1;
                score_scale = text_score.transform.localScale;
                score_scale.y = y;
                text_score.transform.localScale = score_scale;
            }
        }
    }

    #region UI BUTTON START MENU
    /// <summary>
    /// Hides the main menu and opens the ball selector. The game itself starts later, from
    /// GameStart.
    /// </summary>
    public virtual void ButtonPlay() {
        hide = true;
        button_clicked = "play";
        logo.SetActive(false);
        button_play.SetActive(false);
        button_leaderboard.SetActive(false);
        button_submit.SetActive(false);
        button_social.SetActive(false);
        Selector();
    }

    /// <summary>
    /// Opens the brand's leaderboard page in the system browser instead of the in-game panel.
    /// </summary>
    public virtual void ButtonLeaderboard() {
        Application.OpenURL("http://www.brand-site.example/flickrugby");
    }

    /// <summary>
    /// Prefills the submit form from the saved values and blurs the background behind it.
    /// </summary>
    public virtual void ButtonSubmit() {
        text_submit_message.active = false;
        hide = true;
        button_clicked = "submit";
        cam.GetComponent<BlurOptimized>().blurSize = 3;
        print(leaderboard_name);
        print(leaderboard_email);
        print(leaderboard_industry_name);
        if (leaderboard_name != string.Empty)
            input_name.GetComponent<InputField>().text = leaderboard_name;

        if (leaderboard_email != string.Empty)
            input_email.GetComponent<InputField>().text = leaderboard_email;

        if (leaderboard_industry_name != string.Empty)
            button_industry.transform.FindChild("Text").GetComponent<Text>().text = leaderboard_industry_name;

        // For the free-text industry, the typed name goes back into the input field and the button
        // reads "Other". For any other industry, the free-text field is hidden.
        if (leaderboard_industry == 28) {
            input_industry.GetComponent<InputField>().text = leaderboard_industry_name;
            button_industry.transform.FindChild("Text").GetComponent<Text>().text = "Other";
        }else
            input_industry.SetActive(false);

        panel_submit.SetActive(true);
    }

    public virtual void ButtonSocial() {
        hide = true;
        button_clicked = "social";
        cam.GetComponent<BlurOptimized>().blurSize = 3;
        panel_social.SetActive(true);
    }
    #endregion
    #region UI BUTTON SOCIAL
    public virtual void ButtonSocialFacebook() {
        print("facebook");
    }
    public virtual void ButtonSocialTwitter() {
        print("twitter");
    }
    public virtual void ButtonSocialLike() {
        Application.OpenURL("https://www.facebook.com/examplebrand");
    }
    public virtual void ButtonSocialFollow() {
        Application.OpenURL("https://twitter.com/ExampleBrand");
    }
    public virtual void ButtonSocialRate() {
        Application.OpenURL("http://geni.us/examplebrandandroid");
    }
    #endregion
    #region UI BUTTON PANELS
    public virtual void ButtonLeaderboardClose() {
        panel_leaderboard.SetActive(false);
        show = true;
    }

    public virtual void ButtonSocialClose() {
        panel_social.SetActive(false);
        show = true;
    }
    #endregion
    #region UI BUTTON PAUSE
    /// <summary>
    /// Icons are hidden first because their fades run per frame and would keep going while
    /// timeScale is 0. Zero timeScale also makes Update hide the tutorial hand.
    /// </summary>
    public virtual void ButtonPause() {
        icon_good.SetActive(false);
        icon_perfect.SetActive(false);
        icon_missed.SetActive(false);
        Time.timeScale = 0;
        panel_pause.SetActive(true);
        cam.GetComponent<BlurOptimized>().enabled = true;
        cam.GetComponent<BlurOptimized>().blurSize = 3;

        // The pause panel shows the saved player name in capitals and the current score.
        text_scored_pause.GetComponent<Text>().text = leaderboard_name.ToUpper() + ", YOUR SCORE IS";
        text_scored_value_pause.GetComponent<Text>().text = score.ToString();
    }

    /// <summary>
    /// Restores normal time and turns off the blur that ButtonPause enabled.
    /// </summary>
    public virtual void ButtonPauseClose() {
        Time.timeScale = 1;
        panel_pause.SetActive(false);
        cam.GetComponent<BlurOptimized>().enabled = false;
    }
    #endregion
    #region BALL SELECTOR
    /// <summary>
    /// The selector always opens on ball 0.
    /// </summary>
    public virtual void Selector() {
        selected_ball = 0;
        panel_selector.SetActive(true);
        cam_selector.SetActive(true);
        SelectorUpdate();
    }

    /// <summary>
    /// Gravity is turned off so the preview ball stays in place, and only the selected ball stays
    /// active. A nonzero locked_ flag shows the lock image and swaps the ball's shader for the
    /// locked look.
    /// </summary>
    public virtual void SelectorUpdate() {
        for (var i = 0; i < balls.Length; i++) {
            balls[i].GetComponent<Rigidbody>().useGravity = false;
            balls[i].SetActive(false);
        }
        balls[selected_ball].SetActive(true);
        if (PlayerPrefs.GetInt("locked_" + selected_ball) == 0) {
            image_locked.SetActive(false);
            balls[selected_ball].GetComponent<Renderer>().material.shader = Shader.Find("Standard (Specular setup)");
        }else {
            image_locked.SetActive(true);
            balls[selected_ball].GetComponent<Renderer>().material.shader = Shader.Find("Sprites/Diffuse");
        }
    }
    /// <summary>
    /// Moves forward through the balls, wrapping to 0. For example, with 3 balls, index 2 becomes
    /// 0.
    /// </summary>
    public virtual void ButtonSelectorBack() {
        selected_ball++;
        if (selected_ball == balls.Length)
            selected_ball = 0;
        SelectorUpdate();
    }

    /// <summary>
    /// Moves backward through the balls, wrapping from 0 to the last index.
    /// </summary>
    public virtual void ButtonSelectorNext() {
        selected_ball--;
        if (selected_ball < 0)
            selected_ball = balls.Length - 1;
        SelectorUpdate();
    }

    /// <summary>
    /// Closes the selector, hides the preview ball and restores the main menu.
    /// </summary>
    public virtual void ButtonSelectorCancel() {
        panel_selector.SetActive(false);
        show = true;
        balls[selected_ball].SetActive(false);
        logo.SetActive(true);
        button_play.SetActive(true);
        button_leaderboard.SetActive(true);
        button_submit.SetActive(true);
        button_social.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Turns off the selector camera and the menu camera effects, then shows the HUD and gameplay
    /// objects.
    /// </summary>
    public virtual void GameStart() {
        cam_selector.SetActive(false);

        panel_selector.SetActive(false);
        cam.GetComponent<BlurOptimized>().enabled = false;
        cam.GetComponent<ScreenOverlay>().enabled = false;

        game.SetActive(true);
        button_pause.SetActive(true);
        text_score.SetActive(true);
        image_wind.SetActive(true);
        text_wind.SetActive(true);

        panel_balls.SetActive(true);
        balls[selected_ball].SetActive(false);

        // The selected index picks the matching gameplay prefab for FlickManager. The preview ball
        // was hidden just above.
        game.GetComponent<FlickManager>().ballInitial = game_balls[selected_ball];

        hand.SetActive(true);
        arrow.SetActive(true);
    }

    /// <summary>
    /// Restores normal time and reloads the current scene. It also resets this instance's UI to the
    /// menu state and clears the score directly.
    /// </summary>
    public virtual void ButtonQuit() {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevelName);

        game.SetActive(false);
        panel_game_over.SetActive(false);
        button_pause.SetActive(false);
        text_score.SetActive(false);
        image_wind.SetActive(false);
        text_wind.SetActive(false);
        panel_balls.SetActive(false);
        panel_pause.SetActive(false);

        cam.GetComponent<BlurOptimized>().enabled = true;
        cam.GetComponent<BlurOptimized>().blurSize = 3;

        show = true;

        // UpdateScore(0) only refreshes the label to "000". With the score at 0 it starts no
        // pulse.
        score = 0;
        UpdateScore(0);

        logo.SetActive(true);
        button_play.SetActive(true);
        button_leaderboard.SetActive(true);
        button_submit.SetActive(true);
        button_social.SetActive(true);
    }

    #region UI BUTTON SUBMIT
    /// <summary>
    /// On the first-run prompt the menu was never hidden, so show is set only on later visits.
    /// Either way, first_run is cleared.
    /// </summary>
    public virtual void ButtonSubmitCancel() {
        panel_submit.SetActive(false);
        if (!first_run)
            show = true;

        first_run = false;
    }

    public virtual bool VerifyEmailAddress(string address) {
        string[] mailDomain = address.Split('@');

        if (mailDomain.Length == 2) {
            string[] dot_split = mailDomain[1].Split('.');
            if (dot_split.Length >= 2) {
                if (dot_split[dot_split.Length - 1].Length == 0)
                    return false; //If the Last Domain is Empty
                else
                    return true; //Valid Email
            } else
                return false; //If the Domain has no dot
        } else
            return false; //If doesn't split Into 2 strings using "@" 
    }

    /// <summary>
    /// The free-text industry name is stored even when the email is rejected. The industry id
    /// itself is saved in ButtonIndustry.
    /// </summary>
    public virtual void ButtonSubmitOK() {
        leaderboard_name = input_name.GetComponent<InputField>().text;
        leaderboard_email = input_email.GetComponent<InputField>().text;
        if (leaderboard_industry == 28) {
            leaderboard_industry_name = input_industry.GetComponent<InputField>().text;
            PlayerPrefs.SetString("leaderboard_industry_name", leaderboard_industry_name);
        }

        // A valid submission stores the name and email and resets both the high score and the
        // total score to 0, in memory and in PlayerPrefs. An invalid one only shows the error
        // message.
        if (VerifyEmailAddress(leaderboard_email)) {
            PlayerPrefs.SetString("leaderboard_name", leaderboard_name);
            PlayerPrefs.SetString("leaderboard_email", leaderboard_email);
            high_score = 0;
            total_score = 0;
            PlayerPrefs.SetInt("high_score", 0);
            PlayerPrefs.SetInt("total_score", 0);
            text_submit_message.active = false;
            panel_submit.SetActive(false);
        } else
            text_submit_message.active = true;
    }

    public virtual void ButtonSubmitTerms() {
        Application.OpenURL("http://www.brand-site.example/flickrugby");
    }

    /// <summary>
    /// Sends the score as a GET query with the name, email and industry URL-escaped and a fixed 0
    /// for the ios flag, and logs the reply. Whether the request succeeds or fails, it hides the
    /// sending text and re-enables the quit button that GameOver hid.
    /// </summary>
    public virtual IEnumerator SendScore(int score) {
        int m_removeads = 0;
        print("http://www.studio-site.example/game/leaderboard.php?action=submit&name=" + WWW.EscapeURL(leaderboard_name) + "&email=" + WWW.EscapeURL(leaderboard_email) + "&industry=" + WWW.EscapeURL(leaderboard_industry_name) + "&score=" + score + "&ios=" + m_removeads);
        WWW www = new WWW("http://www.studio-site.example/game/leaderboard.php?action=submit&name=" + WWW.EscapeURL(leaderboard_name) + "&email=" + WWW.EscapeURL(leaderboard_email) + "&industry=" + WWW.EscapeURL(leaderboard_industry_name) + "&score=" + score + "&ios=" + m_removeads);//send score
        yield return www;
        if (www.error == null && www.data != string.Empty)
            print(www.data);
        else
            print("no response");
            
        text_sending.SetActive(false);
        button_quit.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Shows the panel, then fills it from the server reply, a comma-separated list of "name|score"
    /// entries whose position x gives both the row and the rank x+1. Entries without exactly two
    /// parts are skipped but still use up a row index. The first row matching the player's name
    /// turns red, and every row after it turns gray. For example, with "Ann|40,Bob|30" and the
    /// player Bob, row 0 shows "1 Ann" and row 1 shows "2 Bob" in red. The row arrays need at least
    /// as many slots as there are entries.
    /// </summary>
    public virtual IEnumerator UpdateLeaderboard() {
        panel_leaderboard.SetActive(true);
        WWW www = new WWW("http://www.studio-site.example/game/leaderboard.php");//request leaderboard
        yield return www;

        bool found = false;
        if (www.error == null && www.data != string.Empty) {
            print(www.data);

            char[] firstSeperator = new char[] { ',' };
            char[] secondSeperator = new char[] { '|' };
            var entries = www.data.Split(firstSeperator);
            string[] list = null;
            for (var x = 0; x < entries.Length; x++) {
                list = entries[x].Split(secondSeperator);
                if (list.Length == 2) {
                    if (list[0] == leaderboard_name) {
                        leaderboard_rows[x].GetComponent<Image>().overrideSprite = pixel_red;
                        leaderboard_names[x].GetComponent<Text>().color = Color.white;
                        leaderboard_scores[x].GetComponent<Text>().color = Color.white;
                        found = true;
                    }else if (found == true) {
                        leaderboard_rows[x].GetComponent<Image>().overrideSprite = pixel_gray;
                        leaderboard_names[x].GetComponent<Text>().color = Color.white;
                        leaderboard_scores[x].GetComponent<Text>().color = Color.white;
                    }
                    leaderboard_names[x].GetComponent<Text>().text = (x + 1) + " " + list[0];
                    leaderboard_scores[x].GetComponent<Text>().text = list[1];
                    leaderboard_rows[x].SetActive(true);
                }
            }
        }
    }

    #region GAME
    /// <summary>
    /// Adds the points to both the game score and the running total. The "000" format pads to three
    /// digits, so 7 shows as "007" and 1234 stays "1234". Any positive score starts the pulse in
    /// Update.
    /// </summary>
    public virtual void UpdateScore(int s) {
        score += s;
        total_score += s;
        text_score.GetComponent<Text>().text = score.ToString("000");
        if (score > 0)
            grow_score = 1;
    }

    /// <summary>
    /// Marks the kick as scored and counts it toward the three-hit streak that awards an extra
    /// ball, capped at the number of ball icons.
    /// </summary>
    public virtual void BallScore() {//goal score
        sensor_miss.SetActive(false);
        scored = true;
        hits++;
        if (hits == 3) {
            hits = 0;
            if (ball_count < play_balls.Length)
                ball_count++;
        }
        UpdateBalls();
    }

    /// <summary>
    /// "SensorGoal" while no perfect icon is showing gives the good icon and does not add to the
    /// streak. Any other sensor, or SensorGoal while the perfect icon is up, shows the perfect icon
    /// and counts a hit. For example, at 3 balls, the third hit in a row makes 4 balls if
    /// play_balls has at least 4 icons.
    /// </summary>
    public virtual void BallHit(string name) {
        sensor_miss.SetActive(false);
        if (name == "SensorGoal" && icon_perfect.active == false) {
            GetComponent<AudioSource>().PlayOneShot(audio_success);
            Color oldColor = icon_good.GetComponent<Image>().color;
            oldColor.a = 1;
            icon_good.GetComponent<Image>().color = oldColor;
            icon_good.SetActive(true);
            scored = true;
        }else {
            hits++;
            Color oldColor = icon_perfect.GetComponent<Image>().color;
            oldColor.a = 1;
            icon_perfect.GetComponent<Image>().color = oldColor;
            icon_perfect.SetActive(true);
            if (hits == 3) {
                hits = 0;
                if (ball_count < play_balls.Length)
                    ball_count++;
            }
            GetComponent<AudioSource>().PlayOneShot(audio_success);
            UpdateBalls();
        }
    }

    /// <summary>
    /// Breaks the streak, takes away a ball and shows the missed icon. When ball_count falls from 1
    /// to 0, GameOver starts.
    /// </summary>
    public virtual void BallMiss() {
        GetComponent<AudioSource>().PlayOneShot(audio_fail);
        print("ball miss reset " + ball_count);
        hits = 0;
        sensor_miss.SetActive(false);
        ball_count--;
        UpdateBalls();
        Color oldColor = icon_missed.GetComponent<Image>().color;
        oldColor.a = 1;
        icon_missed.GetComponent<Image>().color = oldColor;
        icon_missed.SetActive(true);
        if (ball_count <= 0) {
            StartCoroutine(GameOver());
        }
    }

    public virtual void BallUnlock() {
        locked = false;
    }
    /// <summary>
    /// Shows the first ball_count icons and hides the rest. For example, with 2 balls and 5 icons,
    /// only indexes 0 and 1 are active.
    /// </summary>
    public virtual void UpdateBalls() {
        for (var i = 0; i < play_balls.Length; i++) {
            if ((i + 1) > ball_count)
                play_balls[i].SetActive(false);
            else
                play_balls[i].SetActive(true);
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the 1.5 s pause leaves the missed icon visible before
    /// the game-over panel replaces the HUD.
    /// </summary>
    public virtual IEnumerator GameOver() {
        yield return new WaitForSeconds(1.5f);

        print("game over score");
        print(score);
        print(high_score);

        game.SetActive(false);
        panel_game_over.SetActive(true);

        cam.GetComponent<BlurOptimized>().enabled = true;
        cam.GetComponent<BlurOptimized>().blurSize = 3;

        text_score.SetActive(false);
        button_pause.SetActive(false);
        image_wind.SetActive(false);
        text_wind.SetActive(false);

        // A new high score is saved, labelled in yellow, and sent to the server. Quit is hidden
        // until SendScore finishes.
        if (score > high_score) {
            print("sending score");
            high_score = score;
            PlayerPrefs.SetInt("high_score", score);

            text_scored.GetComponent<Text>().text = "HIGH SCORE";
            text_scored_bg.GetComponent<Image>().overrideSprite = pixel_yellow;
            text_scored.GetComponent<Text>().color = Color.black;

            text_sending.SetActive(true);
            button_quit.SetActive(false);

            StartCoroutine(SendScore(score));
        } else {
            text_scored.GetComponent<Text>().text = "YOU SCORED";
            text_scored_bg.GetComponent<Image>().overrideSprite = pixel_red;
            text_scored.GetComponent<Text>().color = Color.white;
        }

        text_scored_value.GetComponent<Text>().text = score.ToString();

        // The running total is saved after every game, whatever the score.
        PlayerPrefs.SetInt("total_score", total_score);

        // Each threshold must be strictly exceeded. For example, a total of 25 unlocks balls 1 and
        // 2, and a total of exactly 10 unlocks none.
        if (total_score > 10)
            PlayerPrefs.SetInt("locked_1", 0);

        if (total_score > 20)
            PlayerPrefs.SetInt("locked_2", 0);

        if (total_score > 30)
            PlayerPrefs.SetInt("locked_3", 0);

        if (total_score > 40)
            PlayerPrefs.SetInt("locked_4", 0);

        if (total_score > 50)
            PlayerPrefs.SetInt("locked_5", 0);
    }
    #endregion

    #region UI BUTTON INDUSTRY
    /// <summary>
    /// Swaps the submit form for the industry list, hides the menu and HUD, and marks the saved
    /// industry in red by matching i + 1 to the stored id.
    /// </summary>
    public virtual void ButtonIndustrySelector() {
        panel_submit.SetActive(false);
        panel_industry.SetActive(true);
        button_pause.SetActive(false);
        text_score.SetActive(false);
        image_wind.SetActive(false);
        text_wind.SetActive(false);

        logo.SetActive(false);
        button_play.SetActive(false);
        button_leaderboard.SetActive(false);
        button_social.SetActive(false);
        button_submit.SetActive(false);

        panel_balls.SetActive(false);

        //SET COLOURS
        for (var i = 0; i < industries.Length; i++) {
            if (i + 1 == leaderboard_industry)
                industries[i].transform.FindChild("Text").GetComponent<Text>().color = new Color(1, 0, 0, 1);
            else
                industries[i].transform.FindChild("Text").GetComponent<Text>().color = new Color(0, 0, 0, 1);
        }
    }

    /// <summary>
    /// The 0.5 s wait keeps the red highlight from ButtonIndustry visible before the list closes.
    /// It then returns to the submit form and the menu, showing the free-text field only for
    /// industry 28.
    /// </summary>
    public virtual IEnumerator ButtonIndustrySelectorClose() {
        yield return new WaitForSeconds(0.5f);

        panel_industry.SetActive(false);
        panel_submit.SetActive(true);
        button_pause.SetActive(false);
        text_score.SetActive(false);
        image_wind.SetActive(false);
        text_wind.SetActive(false);

        logo.SetActive(true);
        button_play.SetActive(true);
        button_leaderboard.SetActive(true);
        button_social.SetActive(true);
        button_submit.SetActive(true);

        panel_balls.SetActive(false);

        if (leaderboard_industry == 28)
            input_industry.SetActive(true);
        else
            input_industry.SetActive(false);
    }

    /// <summary>
    /// id is 1-based. Every entry is reset to black, and the match is marked red and saved as both
    /// id and name. An id with no match leaves the previous choice, but the list still closes.
    /// </summary>
    public virtual void ButtonIndustry(int id) {
        //INDUSTRY_OTHER = 28

        for (var i = 0; i < industries.Length; i++) {
            industries[i].transform.FindChild("Text").GetComponent<Text>().color = new Color(0, 0, 0, 1);
            if (i + 1 == id) {
                industries[i].transform.FindChild("Text").GetComponent<Text>().color = new Color(1, 0, 0, 1);
                leaderboard_industry = id;
                leaderboard_industry_name = industries[i].transform.FindChild("Text").GetComponent<Text>().text;
                button_industry.transform.FindChild("Text").GetComponent<Text>().text = leaderboard_industry_name;

                PlayerPrefs.SetInt("leaderboard_industry", leaderboard_industry);
                PlayerPrefs.SetString("leaderboard_industry_name", leaderboard_industry_name);
            }
        }
        // Closing is a coroutine because it waits before switching panels.
        StartCoroutine(ButtonIndustrySelectorClose());
    }
    #endregion

    public virtual void ButtonDown(object _event) {
        print("button down");
    }

    public virtual void ButtonUp(object _event) {
        print("button up");
    }
}
