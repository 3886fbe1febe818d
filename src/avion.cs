/*
 * Flies the player plane: each frame it moves forward along local x at a speed built from a
 * per-level base, a climb/dive term and a multiplier, and it turns about z from input axes or
 * touches. Start sets per-level x bounds, speed, lives and HUD layout, and finds the scene objects
 * that Update reads every frame, so it must run first. Gate triggers send Kapija, which counts
 * down the gates and, at zero, saves the level time and progress to PlayerPrefs and loads the next
 * scene. Other scripts feed in through Pogodak and Paket, and crashes arrive through
 * OnTriggerEnter.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class avion : MonoBehaviour
{
    /// <summary>
    /// Base forward speed. Start replaces it per level, each enemy hit lowers it by 0.5, and each
    /// Paket raises it by 0.8.
    /// </summary>
    private float brzina = 4;
    private float penjanje;
    private float brzinaRotacije = 50;
    public GameObject explosion;
    public AudioClip crashSound;
    public AudioClip gateSound;
    /// <summary>
    /// Missile count. Start adds the level number, so level 3 starts with 13.
    /// </summary>
    private int brojRaketa = 10;
    /// <summary>
    /// Seconds flown on this level; added to TimeDiff when the last gate is passed.
    /// </summary>
    private float TimerTime;
    /// <summary>
    /// Time adjustment: +1 per enemy hit and -0.5 per Paket. It becomes the saved level time once
    /// TimerTime is added in.
    /// </summary>
    private float TimeDiff;
    private float startLevelX = -97;
    private float endLevelX = 163;
    public RaycastHit hit;
    public object iconPadding;
    public Texture2D lifeIcon;
    public Texture2D timeIcon;
    public GameObject missile;
    public GUIText guiScore;
    public GUIText guiInfo;
    public Texture2D backgroundIcon;
    public float ukupnaBrzina;
    private GameObject[] gate;
    private GameObject[] DeoAviona;
    private int gateNumber;
    private int brojCoina;
    private float scale;
    private float scale_y;
    private float mnozilac;
    private int level;
    private int fontSizeUniversal;
    private GameObject minimapPlane;
    /// <summary>
    /// Pixel size of each life icon, also used to offset the HUD texts.
    /// </summary>
    private int lifeSize = 40;
    private bool touchAllowed = true;
    private float rotation;
    private float translation;
    private float savedPitch;
    private float mnozilacBrzine;
    private float savedMnozilacBrzine;
    private float lastTime;
    private int tapCount;
    private float staraVisina;
    private int avion_x;
    private int avion_y;
    private int avion_z;
    private GameObject bullet;
    private GameObject avionPoint;
    private Quaternion rotate;
    [NonSerialized]
    public static int count;
    [NonSerialized]
    public static int life;
    [NonSerialized]
    public static int kapija;
    /// <summary>
    /// Left and right x bounds of the level, set in Start and used for both the turn-back rule and
    /// the minimap.
    /// </summary>
    private int levaIvica;
    private int desnaIvica;
    private float visinaTerena;
    [NonSerialized]
    public static bool invertControls;
    [NonSerialized]
    public static bool bothLoops;
    
    public virtual void Awake()
    {
    }
    
    public virtual void Start()
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
        savedPitch = audio.pitch - 0.2F;
        // Integer math scales the font with screen height. 480 px gives 23, 800 px gives 23 +
        // 5760/720 = 31, and 1200 px gives 41.
        fontSizeUniversal = 18 * (Screen.height - 480) / 720;
        fontSizeUniversal = 23 + fontSizeUniversal;
        guiScore.fontSize = fontSizeUniversal;
        guiInfo.fontSize = fontSizeUniversal;
        Vector3 position = guiScore.transform.position;
        position.z = 1;
        guiScore.transform.position = position;
        Vector3 position2 = guiScore.transform.position;
        position2.y = 1;
        guiScore.transform.position = position2;
        Vector3 position3 = guiInfo.transform.position;
        position3.y = 1;
        guiInfo.transform.position = position3;
        // Screen.height / 10 is integer division before rounding, so 1080 px gives 108, minus 10
        // gives 98.
        lifeSize = Mathf.RoundToInt(Screen.height / 10);
        lifeSize -= 10;
        Vector2 pixelOffset = guiScore.pixelOffset;
        // With lifeSize 98 the score text sits 49 px lower, and the info text sits 108 px lower.
        pixelOffset.y = -(lifeSize / 2);
        guiScore.pixelOffset = pixelOffset;
        Vector2 pixelOffset2 = guiInfo.pixelOffset;
        pixelOffset2.y = -lifeSize - 10;
        guiInfo.pixelOffset = pixelOffset2;
        // Boxed 0, unboxed as the top-left position of the time icon in OnGUI.
        iconPadding = 0;
        Vector3 position4 = guiScore.transform.position;
        position4.x = 0.052F;
        guiScore.transform.position = position4;
        level = Application.loadedLevel;
        brojRaketa += level;
        // Lives carry over from the level before; level 1 sets 3 below.
        life = PlayerPrefs.GetInt("Life");
        // Only levels 1 to 12 get bounds and a base speed here. Level 1 also forces 3 lives, so a
        // new run ignores any stored count.
        switch (level)
        {
            case 1:
                levaIvica = -82;
                desnaIvica = 81;
                brzina = 7;
                life = 3;
                break;
            case 2:
                levaIvica = -108;
                desnaIvica = 170;
                brzina = 8;
                break;
            case 3:
                levaIvica = -108;
                desnaIvica = 290;
                brzina = 9;
                break;
            case 4:
                levaIvica = -118;
                desnaIvica = 435;
                brzina = 10;
                break;
            case 5:
                levaIvica = -138;
                desnaIvica = 690;
                brzina = 9.5F;
                break;
            case 6:
                levaIvica = -100;
                desnaIvica = 282;
                brzina = 8.5F;
                break;
            case 7:
                levaIvica = -109;
                desnaIvica = 170;
                brzina = 9;
                break;
            case 8:
                levaIvica = -108;
                desnaIvica = 170;
                brzina = 9;
                break;
            case 9:
                levaIvica = -106;
                desnaIvica = 283;
                brzina = 9;
                break;
            case 10:
                levaIvica = -108;
                desnaIvica = 170;
                brzina = 9;
                break;
            case 11:
                levaIvica = -108;
                desnaIvica = 170;
                brzina = 9;
                break;
            case 12:
                levaIvica = -130;
                desnaIvica = 690;
                brzina = 9;
                break;
        }
        // Resets the shared gate index so the first gate in the checkpoint array is the one that
        // counts.
        AvionCheckpoint.currentCheckpoint = 0;
        PlayerPrefs.SetInt("Level", Application.loadedLevel);
        count = 0;
        gateNumber = 0;
        mnozilac = 0.5F;
        // The number of objects tagged CheckPoint at load sets how many gates Kapija must count
        // down.
        gate = GameObject.FindGameObjectsWithTag("CheckPoint");
        gateNumber = gate.Length;
        avionPoint = GameObject.Find("AvionPoint");
        // The y position of "Zemlja" is the ground reference for the altitude used in Update.
        visinaTerena = GameObject.Find("Zemlja").transform.position.y;
        minimapPlane = GameObject.Find("minimap/MinimapPlane");
    }
    
    public virtual void Update()
    {
        TimerTime += Time.deltaTime;
        // Maps x between the level bounds onto 1..62. With bounds -82 and 81, x = 0 gives 82 * 61
        // / 163 + 1, about 31.7.
        float minimapX = (transform.position.x - levaIvica) * 61 / (desnaIvica - levaIvica) + 1;
        Vector3 position = minimapPlane.transform.position;
        position.x = minimapX;
        minimapPlane.transform.position = position;
        // The settings are re-read every frame, so a change in PlayerPrefs takes effect at once.
        if (PlayerPrefs.GetInt("invertedControls") == 1)
        {
            invertControls = true;
        }
        else
        {
            invertControls = false;
        }
        if (PlayerPrefs.GetInt("bothLoops") == 1)
        {
            bothLoops = true;
        }
        else
        {
            bothLoops = false;
        }
        if (touchAllowed)
        {
            translation = Input.GetAxis("Horizontal") * brzinaRotacije;
            // Keyboard pitch can reach ±125 here, before it is scaled by deltaTime below. It is
            // reset from the axes each frame while touchAllowed holds.
            rotation = Input.GetAxis("Vertical") * brzinaRotacije * 2.5F;
            // Each missile spawns at AvionPoint with the plane's rotation and is destroyed after
            // 10 s.
            if (Input.GetKeyDown(KeyCode.D) && brojRaketa > 0)
            {
                rotate = transform.rotation;
                bullet = (GameObject) Instantiate(missile, avionPoint.transform.position, rotate);
                Quaternion bulletRotation = bullet.transform.rotation;
                bulletRotation.z = transform.rotation.z;
                bullet.transform.rotation = bulletRotation;
                Destroy(bullet, 10);
                brojRaketa--;
            }
        }
        // A double tap fires too, and this path does not check touchAllowed.
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                if (Input.GetTouch(i).tapCount == 2 && brojRaketa > 0)
                {
                    rotate = transform.rotation;
                    bullet = (GameObject) Instantiate(missile, avionPoint.transform.position, rotate);
                    Quaternion bulletRotation = bullet.transform.rotation;
                    bulletRotation.z = transform.rotation.z;
                    bullet.transform.rotation = bulletRotation;
                    Destroy(bullet, 10);
                    brojRaketa--;
                }
            }
        }
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved && touchAllowed)
            {
                Vector2 deltaPosition = Input.GetTouch(0).deltaPosition;
                float sensitivity = PlayerPrefs.GetFloat("sensitivity");
                // GetFloat returns 0 for a missing key, so an unset sensitivity falls back to
                // 0.0007.
                if (sensitivity == 0 || RuntimeServices.EqualityOperator(sensitivity, string.Empty))
                {
                    sensitivity = 0.0007F;
                }
                // Faster swipes turn harder. Height 1000, sensitivity 0.0007 and deltaY 10 give 7.
                // A 10 px move in 0.02 s is 500 px/s, and 500^0.3 * 0.3 is about 1.94, so scale is
                // about 13.5. Times 50 that adds about 675, which is clamped to 230.
                scale = Screen.height * sensitivity * Mathf.Abs(deltaPosition.y);
                float swipeSpeed = deltaPosition.magnitude / Time.deltaTime;
                scale *= Mathf.Pow(swipeSpeed, 0.3F) * 0.3F;
                if (deltaPosition.y > 0)
                {
                    rotation += scale * brzinaRotacije;
                    if (rotation > 230)
                    {
                        rotation = 230;
                    }
                }
                else
                {
                    rotation -= scale * brzinaRotacije;
                    if (rotation < -230)
                    {
                        rotation = -230;
                    }
                }
            }
        }
        // Two fingers force a fixed turn rate of 150, negated when controls are inverted. With
        // bothLoops on, the sign flips again when the first finger is higher than the second.
        if (Input.touchCount == 2)
        {
            if (touchAllowed)
            {
                float firstTouchY = Input.GetTouch(0).position.y;
                float secondTouchY = Input.GetTouch(1).position.y;
                float touchDifference = firstTouchY - secondTouchY;
                if (invertControls)
                {
                    rotation = -150;
                }
                else
                {
                    rotation = 150;
                }
                if (bothLoops)
                {
                    if (touchDifference > 0)
                    {
                        rotation = -1 * rotation;
                    }
                    else
                    {
                        rotation = 1 * rotation;
                    }
                }
            }
        }
        // Altitude above ground drives penjanje. Climbing lowers it by 0.1 per second down to -3
        // and eases the engine pitch down; diving raises it by 0.11 per second up to 5 and raises
        // the pitch. Level flight resets it to 0.
        float visina = transform.position.y - visinaTerena;
        if (visina == staraVisina)
        {
            penjanje = 0;
        }
        else
        {
            if (visina > staraVisina)
            {
                penjanje -= Time.deltaTime * 0.1F;
                audio.pitch = Mathf.Lerp(audio.pitch, savedPitch, Time.deltaTime * 1.5F);
                staraVisina = visina;
                if (penjanje < -3)
                {
                    penjanje = -3;
                }
            }
            else
            {
                penjanje += Time.deltaTime * 0.11F;
                audio.pitch = audio.pitch + Time.deltaTime / 2;
                staraVisina = visina;
                if (penjanje > 5)
                {
                    penjanje = 5;
                }
            }
        }
        // On level 1 with mnozilacBrzine at 0 and no climb, 7 + 0 - 1 + 0 = 6, which the HUD shows
        // as 120 ktas.
        ukupnaBrzina = brzina + mnozilacBrzine - 1 + penjanje;
        // This makes the turn value degrees per second: 125 over a 0.02 s frame turns 2.5 degrees.
        rotation *= Time.deltaTime;
        transform.Translate(ukupnaBrzina * Time.deltaTime, 0, 0);
        if (invertControls)
        {
            transform.Rotate(0, 0, -rotation);
        }
        else
        {
            transform.Rotate(0, 0, rotation);
        }
        float x = transform.position.x;
        float y = transform.position.y;
        // Above y 65, or outside the x bounds, the plane gets an extra turn of rotation + 90
        // degrees each frame to send it back. Below y -15 the level reloads.
        if (y >= 65)
        {
            transform.Rotate(0, 0, rotation + 90);
        }
        if (y < -15)
        {
            Application.LoadLevel(Application.loadedLevel);
        }
        if (x >= desnaIvica || x <= levaIvica)
        {
            transform.Rotate(0, 0, rotation + 90);
        }
        string statusSuffix = "\nRockets: <color=red>" + brojRaketa + "</color>\n" + "Speed: <color=red>" + (ukupnaBrzina * 20).ToString("F0") + "</color> ktas";
        guiInfo.text = "Level: <color=red>" + level + "</color> - ";
        // The message changes in altitude bands from y 20 upward. Each band is half-open, so y =
        // 30 shows the second message.
        if (y >= 20 && y < 30)
        {
            guiInfo.text = guiInfo.text + "You are too high. Go down, remaining checkpoints: <b>" + gateNumber + "</b>" + statusSuffix;
        }
        else if (y >= 30 && y < 40)
        {
            guiInfo.text = guiInfo.text + "You are hardly breathing, it's too cold!" + statusSuffix;
        }
        else if (y >= 40 && y < 50)
        {
            guiInfo.text = guiInfo.text + "World is so small. You are too high!" + statusSuffix;
        }
        else if (y >= 50 && y < 55)
        {
            guiInfo.text = guiInfo.text + "Go DOWN fast! You will die!" + statusSuffix;
        }
        else if (y >= 55 && y < 60)
        {
            guiInfo.text = guiInfo.text + "Goodbye cruel world, I'm leaving you today...with " + gateNumber + " gates on Earth" + statusSuffix;
        }
        else if (y >= 60)
        {
            guiInfo.text = guiInfo.text + "Autopilot: rotating to save precious airplane!" + statusSuffix;
        }
        else
        {
            guiInfo.text = guiInfo.text + "Checkpoints left: <color=red>" + gateNumber + "</color>" + statusSuffix;
        }
        // Elapsed seconds with two decimals, then TimeDiff in brackets, 4 points smaller, in
        // silver.
        guiScore.text = TimerTime.ToString("F2") + " <color=silver><size=" + (fontSizeUniversal - 4) + ">" + "(" + TimeDiff.ToString("F2") + ")" + "</size></color>";
    }
    
    public virtual void OnGUI()
    {
        GUI.depth = 10;
        // Lives are drawn right-aligned. With 3 lives and lifeSize 40 on an 800 px screen, the
        // group starts at x 680 and is 120 px wide.
        GUI.BeginGroup(new Rect(Screen.width - life * lifeSize, 0, life * lifeSize, lifeSize));
        for (int i = 0; i < life; i++)
        {
            GUI.DrawTexture(new Rect(i * lifeSize, 5, lifeSize, lifeSize), lifeIcon);
        }
        GUI.EndGroup();
        GUI.BeginGroup(new Rect(RuntimeServices.UnboxSingle(iconPadding), RuntimeServices.UnboxSingle(iconPadding), lifeSize, lifeSize));
        GUI.DrawTexture(new Rect(0, 0, lifeSize, lifeSize), timeIcon);
        GUI.EndGroup();
    }
    
    /// <summary>
    /// Returning IEnumerator lets Unity run this as a coroutine, so it can wait before reloading
    /// the level.
    /// </summary>
    public virtual System.Collections.IEnumerator OnTriggerEnter(Collider info)
    {
        DeoAviona = GameObject.FindGameObjectsWithTag("DeoAviona");
        // A mountain hit ends the plane at once: lives go to 0, following and input are turned
        // off, and parts tagged DeoAviona get random forces. Random.Range with ints excludes the
        // maximum, so each component is -2, -1, 0 or 1. After 1.7 s the level reloads.
        if (info.tag == "Planina")
        {
            ((pratiAvion) Camera.main.GetComponent(typeof(pratiAvion))).enabled = false;
            touchAllowed = false;
            AvionCheckpoint.currentCheckpoint = 0;
            kapija = 0;
            life--;
            life = 0;
            audio.Stop();
            audio.clip = crashSound;
            audio.loop = false;
            audio.Play();
            for (int j = 0; j < DeoAviona.Length; j++)
            {
                GameObject deo = DeoAviona[j];
                deo.transform.constantForce.torque = new Vector3(UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-2, 2));
                deo.transform.constantForce.force = new Vector3(UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-2, 2));
            }
            GameObject explPlanina = (GameObject) Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(explPlanina, 1);
            yield return new WaitForSeconds(1.7F);
            touchAllowed = true;
            Application.LoadLevel(Application.loadedLevel);
        }
        // An enemy costs one life, 1 s of time and 0.5 speed, and destroys the enemy. The break-up
        // and reload follow only once lives reach 0.
        if (info.tag == "Neprijatelj")
        {
            life--;
            TimeDiff += 1;
            brzina -= 0.5F;
            Debug.Log(brzina);
            audio.PlayOneShot(crashSound);
            GameObject explAvion = (GameObject) Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(info.gameObject);
            Destroy(explAvion, 1);
            if (life <= 0)
            {
                AvionCheckpoint.currentCheckpoint = 0;
                kapija = 0;
                ((pratiAvion) Camera.main.GetComponent(typeof(pratiAvion))).enabled = false;
                touchAllowed = false;
                for (int k = 0; k < DeoAviona.Length; k++)
                {
                    GameObject deo = DeoAviona[k];
                    deo.transform.constantForce.torque = new Vector3(UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-2, 2));
                    deo.transform.constantForce.force = new Vector3(UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-2, 2));
                }
                yield return new WaitForSeconds(1.7F);
                Application.LoadLevel(Application.loadedLevel);
            }
        }
    }
    
    /// <summary>
    /// Adds to the static count, which Start resets to 0 on each level load.
    /// </summary>
    public virtual void Pogodak(int zbir)
    {
        count += zbir;
    }
    
    /// <summary>
    /// A pickup adds lives, takes 0.5 s off the time and adds 0.8 to base speed.
    /// </summary>
    public virtual void Paket(int zbir)
    {
        life += zbir;
        TimeDiff -= 0.5F;
        brzina += 0.8F;
    }
    
    /// <summary>
    /// Runs as a coroutine from the gate trigger's SendMessage; only the last gate goes past the
    /// sound.
    /// </summary>
    public virtual System.Collections.IEnumerator Kapija()
    {
        gateNumber--;
        string scoreLevel = string.Empty;
        float vreme = 0;
        audio.PlayOneShot(gateSound);
        if (gateNumber < 1)
        {
            gateNumber = 0;
            // The level time is TimerTime plus TimeDiff, rounded to 3 decimals. For example, 42.5
            // s with a 2 s penalty saves 44.5, and the per-level best keeps the lower value.
            TimeDiff += TimerTime;
            vreme = (float) Math.Round(TimeDiff, 3);
            scoreLevel = "score" + level;
            PlayerPrefs.SetFloat("currentTime", vreme);
            if (PlayerPrefs.HasKey(scoreLevel))
            {
                if (vreme < PlayerPrefs.GetFloat(scoreLevel))
                {
                    PlayerPrefs.SetFloat(scoreLevel, vreme);
                }
            }
            else
            {
                PlayerPrefs.SetFloat(scoreLevel, vreme);
            }
            // Lives are saved here so the next level's Start can read them back. After level 12,
            // nextLevel is 13: bestLevel is first set to 1, then reset to 12 after the 0.3 s wait,
            // before ClosingLevel loads.
            int nextLevel = level + 1;
            PlayerPrefs.SetInt("LastLevel", level);
            PlayerPrefs.SetInt("Level", nextLevel);
            PlayerPrefs.SetInt("Life", life);
            if (nextLevel > PlayerPrefs.GetInt("bestLevel"))
            {
                if (nextLevel == 13)
                {
                    PlayerPrefs.SetInt("bestLevel", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("bestLevel", nextLevel);
                }
            }
            yield return new WaitForSeconds(0.3F);
            if (nextLevel == 13)
            {
                PlayerPrefs.SetInt("bestLevel", level);
                Application.LoadLevel("ClosingLevel");
            }
            else
            {
                Application.LoadLevel("1-2");
            }
        }
    }
    
    /// <summary>
    /// Update re-reads invertedControls from PlayerPrefs every frame, so a value set here holds
    /// only until the next Update.
    /// </summary>
    public virtual void InvertControls(bool invert)
    {
        invertControls = invert;
    }
    
    public virtual void Main()
    {
    }
}
