/*
 * Draws an on-screen button only after an Android Java class reports an ad as ready and a waiting
 * period has passed. cmd parses the settings, starts loading the texture and starts a
 * once-per-second check. check polls the Java ready method, counts ticks and toggles a pulse flag.
 * OnGUI draws the button; a click calls the Java click method and restarts the wait through
 * reset_time.
 */
using UnityEngine;
using System.Collections;

public class MyButton : MonoBehaviour {

    // Use this for initialization
	void Start () {
        rect = new Rect(0, 0, 0, 0);

        // init_rect sizes the button from these cached values.
        screen_width = Screen.width;
        screen_height = Screen.height;

    }
	
    // Update is called once per frame
	void Update () {

    }


    Texture tex = null;
    Rect rect;
    bool is_hide = true;
    string noti;
    string click_method;


    float screen_width ;
    float screen_height ;

    string ready_method;
    bool is_ad_ready ;
    /// <summary>
    /// time counts check ticks, one per second, while waiting. TIME is the target; it stays 0 until
    /// the first click, so the button can appear as soon as the ad is ready.
    /// </summary>
    int time = 0 ;
    bool is_time_ready = false;
    int TIME = 0; 

    void OnGUI(){
        if (is_hide)
            return;
        if (!is_time_ready)
            return;
        if (!tex)
            return;

        GUIStyle style = new GUIStyle();
        style.alignment = TextAnchor.MiddleCenter;
        style.fontSize = 25;
        style.normal.textColor = Color.white;
        style.normal.background = (Texture2D)tex;

        // Scaling keeps x and y, so on alternate seconds the button grows 20% toward the right and
        // bottom.
        Rect temp_rect = rect;
        if (!is_scale)
        {
            temp_rect = rect;
        }
        else
        {
            float temp_rect_width = rect.width * 1.2f;
            float temp_rect_height = rect.height * 1.2f;
            temp_rect.width = temp_rect_width;
            temp_rect.height = temp_rect_height;

        }

        if (GUI.Button(temp_rect, "   ", style))
        {
            notif();
            reset_time();
        }
    }


    // arguments are ( tex_name|class_name|click_method|ready_method ) joined by "|"
    // tex_name : texture file in the streaming assets folder
    // class_name : Java class that is called
    // click_method : static method called when the button is pressed
    // ready_method : static method returning whether the ad is ready
    public void cmd(string s){
        string arguments = s;

        // Needs at least four fields, or the indexing below throws.
        string[] args_array = arguments.Split('|');

        string tex_name = args_array[0];
        string class_name = args_array[1];
        string click_method = args_array[2];
        string ready_method = args_array[3];

        set_tex(tex_name);
        noti = class_name;
        this.click_method = click_method;
        this.ready_method = ready_method;

        // Cancelling first keeps repeated cmd calls from stacking several check timers.
        CancelInvoke("check");
        InvokeRepeating("check", 1f, 1f);
        init_rect();

    }


    void init_rect()
    {
        // Height also uses screen width, so the button is square: at width 1280 it is 120 by 120,
        // at an x of about 47.
        float temp_x = 0.03671875f* screen_width;
        float temp_y = 0.8138889f * screen_height;
        float temp_width = 0.09375f * screen_width;
        float temp_height = 0.09375f * screen_width;


        rect.x = temp_x;
        rect.y = temp_y;
        rect.width = temp_width;
        rect.height = temp_height;
    }

    bool is_scale = false ;
    void check()
    {
        // Flipping on each call makes the size alternate once per second.
        is_scale = !is_scale;

        using AndroidJavaObject obj = new AndroidJavaClass(noti);
        if (obj != null )
        {
            is_ad_ready = obj.CallStatic<bool>(ready_method);
        }
        else return;


        // Counting stops once the button is ready, so time keeps its value until reset_time.
        if (!is_time_ready)
            time++;

        if (time >= TIME  && is_ad_ready)
        {
            is_time_ready = true;
        }
        if (time >= 100000)
            time = 0;

    }

    public void reset_time()
    {
        is_time_ready = false;
        time = 0;
        // Random.Range with ints excludes the upper bound, so the next wait is 30 to 59 ticks.
        TIME = 30 + Random.Range(0, 30);
    }

    void notif()
    {
        if (noti != null)
        {

            using AndroidJavaObject obj = new AndroidJavaObject(noti);
            if (obj != null)
                obj.CallStatic(click_method);
        }
    }

    public void show() { is_hide = false;  }



    public void set_tex(string s) { StartCoroutine(LoadTexture(s)); }

    IEnumerator LoadTexture(string name)
    {
        string path = Application.streamingAssetsPath + "/" + name;
        WWW www = new WWW(path);
        while (!www.isDone) { }

        // tex is set only after loading finishes, and OnGUI skips drawing until then.
        yield return www;
        tex = www.texture;
        
    }


    public void set_notif(string s)
    {
        noti = s;
    }

    public void hide() { is_hide = true; }





    

}
