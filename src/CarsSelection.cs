/*
 * Runs a car-picking screen: the objects tagged "ObjectOfInterest" are sorted left to right, and
 * the active one spins in place while the main camera eases toward it. IMGUI buttons step through
 * the cars with wrap-around, and the play button stores the chosen index in AppManager before
 * loading "LevelsMenu"; Escape loads "ParkingModes" instead. The activeObjectIdx field is shared
 * by OnGUI, Update and SetActiveObject, and it must already point at the new car when
 * SetActiveObject is called. The car name label is looked up by that same index.
 */
using System;
using UnityEngine;

public class CarsSelection : MonoBehaviour
{
    public float cameraDistance = 15.0f;
    public float turnAnglePerSecond = 90.0f; // Degrees per second.
    public Vector3 cameraOffset = new Vector3(0, 1, 0);

    GameObject[] objects;
    int activeObjectIdx = 0;
    GameObject activeObject;
    Quaternion originalRotation;
    /// <summary>
    /// How far the camera sits back from the active car, in world units. SetActiveObject sets it to
    /// the largest child renderer's bounds diagonal, or to cameraDistance if the car has no
    /// renderers.
    /// </summary>
    float size;

    int w;
    int h;

    public Texture2D backgroundScreen;

    public GUIStyle btnNext;
    public GUIStyle btnPrev;
    public GUIStyle backStyle;
    public GUIStyle btnSelectStyle;
    public GUIStyle mLabelStyle;

    public Texture2D LoadingLevelTexture;

    float margin;
    float bottomMargin;
    bool isLoadingLevel;
    Vector2 buttonSize;

    Rect backgroundScreenPos;
    Rect next_rect;
    Rect prev_rect, backPos, select_rect, label_rect;

    AudioSource mAudioSource;

    AdController mAdController;
    /// <summary>
    /// Static, so it keeps its value across scene loads in the same run and the ad is shown at most
    /// once, on the first press of play.
    /// </summary>
    static bool Is_AdShow = false;

	void Start ()
	{
        w = Screen.width;
        h = Screen.height;

        // Resets timeScale to 1 so the Time.deltaTime-driven spin and camera easing move even if
        // an earlier scene left it at another value.
        Time.timeScale = 1;

        isLoadingLevel = false;

        mAdController = new AdController();

        objects = GameObject.FindGameObjectsWithTag("ObjectOfInterest");
        //Sort from left to right instead of random order.
        Array.Sort(objects, delegate(GameObject go1, GameObject go2) { return go1.transform.position.x.CompareTo(go2.transform.position.x); });
        // At least one tagged object must exist, because index 0 is read here with no length
        // check.
        SetActiveObject(objects[activeObjectIdx]);

        margin = 0.025f * h;
        bottomMargin = 0.05f * h;

        buttonSize = new Vector2(0.1f * w, 0.05f * h);

        mLabelStyle.fontSize = 35;
        mLabelStyle.fontStyle = FontStyle.BoldAndItalic;
        mLabelStyle.normal.textColor = Color.yellow;

        backgroundScreen = (Texture2D)Resources.Load("bg");

        btnNext.normal.background = (Texture2D)Resources.Load("n-off");
        btnNext.hover.background = (Texture2D)Resources.Load("n-on");
        btnNext.active.background = (Texture2D)Resources.Load("n-on");

        btnPrev.normal.background = (Texture2D)Resources.Load("b-off");
        btnPrev.hover.background = (Texture2D)Resources.Load("b-on");

        backStyle.normal.background = (Texture2D)Resources.Load("back-off");
        backStyle.hover.background = (Texture2D)Resources.Load("back-on");
        backStyle.active.background = (Texture2D)Resources.Load("back-on");

        btnSelectStyle.normal.background = (Texture2D)Resources.Load("play-off-b");
        btnSelectStyle.hover.background = (Texture2D)Resources.Load("play-on-b");

        LoadingLevelTexture = (Texture2D)Resources.Load("loading");

        // All rects are fractions of the current screen size; on 1920x1080, select_rect is
        // (1689.6, 864, 211.2, 194.4). The label height at 179 is scaled by width, not height.
        backgroundScreenPos = new Rect(0, 0, w, 0.85f * h);

        prev_rect = new Rect(0.02f * w, h * 0.53f, 0.07f * w, 0.12f * h);
        next_rect = new Rect(0.91f * w, h * 0.53f, 0.07f * w, 0.12f * h);

        backPos = new Rect(0.015f * w, 0.05f * h, 0.16f * w, 0.12f * h);

        select_rect = new Rect(w * 0.88f, h * 0.8f, w * 0.11f, h * 0.18f);

        label_rect = new Rect(0.42f * w, 0.07f * h, 0.16f * w, 0.046f * w);

        mAudioSource = transform.gameObject.GetComponent<AudioSource>();
        mAudioSource.clip = Resources.Load("menu_click") as AudioClip;
        mAudioSource.volume = 1.0f;
        mAudioSource.loop = false;
	}
	
	void Update ()
	{
        // Composes an extra turn about the car's own up axis each frame; at 90 degrees per second
        // and 60 fps that is 1.5 degrees per frame. SetActiveObject undoes the spin when the
        // selection changes.
        activeObject.transform.rotation = activeObject.transform.rotation * Quaternion.AngleAxis(turnAnglePerSecond * Time.deltaTime, activeObject.transform.up);

        // The target lies size units back along the camera's current forward axis plus
        // cameraOffset. Lerp with t = deltaTime * 5 closes about 8% of the remaining gap per frame
        // at 60 fps, giving an ease-out.
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, objects[activeObjectIdx].transform.position + -Camera.main.transform.forward* size + cameraOffset, Time.deltaTime * 5.0f);
        

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            mAudioSource.Play();
            Application.LoadLevel("ParkingModes");
        }
	}

    void OnGUI()
    {
        // The car name comes from AppManager by index, so its order of names must match the
        // left-to-right sort done in Start.
        GUI.Label(label_rect, AppManager.getCarName(activeObjectIdx), mLabelStyle);

        if (GUI.Button(next_rect, string.Empty, btnNext))
        {
            mAudioSource.Play();
            // The index is changed before SetActiveObject because that method reads
            // objects[activeObjectIdx] rather than only its argument.
            activeObjectIdx++;
            if (activeObjectIdx >= objects.Length)
            {
                //Start back at the first.
                activeObjectIdx = 0;
            }
            SetActiveObject(objects[activeObjectIdx]);
        }

        if (GUI.Button(prev_rect, string.Empty, btnPrev))
        {
            mAudioSource.Play();
            activeObjectIdx--;
            if (activeObjectIdx < 0)
            {
                //Start back at the end.
                activeObjectIdx = objects.Length - 1;
            }
            SetActiveObject(objects[activeObjectIdx]);
        }

        if (GUI.Button(select_rect, string.Empty, btnSelectStyle))
        {
            mAudioSource.Play();
            // Setting this flag lets the check at the end of this same OnGUI pass draw the loading
            // texture while the level load is pending.
            isLoadingLevel = true;
            if (!Is_AdShow)
            {
                mAdController.showAds();
                Is_AdShow = true;
            }
            // Stored before the load so the next scene can read which car was picked.
            AppManager.SelectedCarIdx = activeObjectIdx;
            Application.LoadLevel("LevelsMenu");
        }

        if (isLoadingLevel)
        {
            GUI.DrawTexture(new Rect(0.1f * w, 0.1f * h, 0.3f * w, 0.1f * h), LoadingLevelTexture);
        }
    }

    void SetActiveObject(GameObject go)
    {
        // Puts the previous car back to its rotation from before it was spun. On the first call
        // activeObject is still null, so there is nothing to restore.
        if (activeObject)
        {
            activeObject.transform.rotation = originalRotation;
        }
        activeObject = go;
        originalRotation = activeObject.transform.rotation;

        /////Calculate size so that we can compensate for huge and small items.
        size = cameraDistance;

        Renderer[] childRenderers = objects[activeObjectIdx].GetComponentsInChildren<Renderer>();
        if (childRenderers.Length > 0)
        {
            // Sorts in descending order of bounds diagonal, so the largest part comes first; a
            // 4x2x1 box has a diagonal of about 4.58.
            Array.Sort(childRenderers, delegate(Renderer r1, Renderer r2) { return r2.bounds.size.magnitude.CompareTo(r1.bounds.size.magnitude); });
            size = childRenderers[0].bounds.size.magnitude;
        }
    }
}
