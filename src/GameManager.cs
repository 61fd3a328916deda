/*
 * Loads and runs one level. Awake instantiates the level prefab named by the saved CurrentLevel
 * index. Start then resets the shared static state in Constants, caches the HUD, places the
 * Player-tagged object and applies the saved audio setting, and may open a rate-us menu. The
 * SwapVehical coroutine replaces the active entry of Players with another one, carrying over its
 * position, rotation and velocity and spawning Effect where the switch happens. Because Awake runs
 * before Start, any tagged objects the level prefab carries already exist when Start looks them up
 * by tag.
 */
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private GameObject hudMenu;
    private GameObject Bike;
    private GameObject Car;
    private Transform bikeParent;
    private Transform carParent;
    private Quaternion EffectRotation;
    private Vector3 vehicalPosition;
    private Vector3 vehicalPositionForEffect;
    private Vector3 vehicalRotaton;
    private Vector3 vehicalSpeed;
    public GameObject[] Players;
    public GameObject Effect;
    /// <summary>
    /// Players is indexed by Constants.activePlayer and by the zero-based index SwapVehical
    /// computes, so every index used must be inside the array.
    /// </summary>
    private UILabel Checkpoint;

    void Awake()
    {
        InitializeLevel();
       
    }

    void Start()
    {
        // Time.timeScale and the static Constants fields outlive a scene load, so each level start
        // resets them here instead of keeping values from the last run.
        Time.timeScale = 1;
        Constants.isParkingComplete = false;
        Constants.isGameOver = false;
       
        Constants.isGamePause = false;
        Constants.isCameraAnimation = true;
        Constants.steeringInput = 0;

        Constants.reverseInput = 0;
        Constants.brakeInput = 0;
        Constants.gearInput = 1.0f;
        Constants.accelInput =0;
        Constants.GameStartTime = 0f;
        Constants.healthStatus = new int[] { 3, 4, 6, 7 };
        // FindGameObjectWithTag only finds active objects and returns null when none matches, so
        // the HUD must be active here or the .gameObject access throws; HideEveryThing and
        // ShowEveryThing rely on this cached reference.
        hudMenu = GameObject.FindGameObjectWithTag("HudMenu").gameObject;
        SetTractorPosition();
        AudioListener.volume = 1;
        // MusicStatus 1 means muted; any other value, including the unset default 0, keeps full
        // volume.
        if(PlayerPrefs.GetInt("MusicStatus",0)==1)
        AudioListener.volume=0;
        CheckForRateUs();
        LoadAds();
    }

    void Update() 
    {
        // The level's play time, which RatingManager turns into stars.
        Constants.GameStartTime += Time.deltaTime;
    }

    private void InitializeCar()
    {
        // CurrentCar is zero-based and the prefab suffix is one-based: 0 gives "Bike/Motorbike01",
        // and 10 gives "Bike/Motorbike011" because the "0" is always prepended.
        Instantiate(Resources.Load("Bike/Motorbike0"+(PlayerPrefs.GetInt("CurrentCar",0)+1)));
    }

    private void InitializeLevel()
    {
        // The index is used as saved, with "0" prepended: level 3 loads "Levels/Level03", level 12
        // loads "Levels/Level012", and the unset default loads "Levels/Level00".
        Instantiate(Resources.Load("Levels/Level0" + PlayerPrefs.GetInt("CurrentLevel", 0)));
    }

    private void SetTractorPosition()
    {
        // Levels 1 to 15 all move the player to (241, 1.192, 0) facing yaw -90; any other value,
        // including the unset default 0, leaves it where the level prefab put it.
        switch (PlayerPrefs.GetInt("CurrentLevel",0))
        {

            case 1:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(241f, 1.192f, 0);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, -90f, 0);
                break;
            case 2:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(241f, 1.192f,0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, -90f, 0);
                break;
            case 3:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(241f, 1.192f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, -90f, 0);
                break;
            case 4:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(241f, 1.192f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, -90f, 0);
                break;
            case 5:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(241f, 1.192f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, -90f, 0);
                break;
            case 6:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(241f, 1.192f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, -90f, 0);
                break;
            case 7:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(241f, 1.192f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, -90f, 0);
                break;
            case 8:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(241f, 1.192f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, -90f, 0);
                break;
            case 9:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(241f, 1.192f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, -90f, 0);
                break;
            case 10:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(241f, 1.192f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, -90f, 0);
                break;
            case 11:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(241f, 1.192f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, -90f, 0);
                break;
            case 12:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(241f, 1.192f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, -90f, 0);
                break;
            case 13:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(241f, 1.192f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, -90f, 0);
                break;
            case 14:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(241f, 1.192f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, -90f, 0);
                break;
            case 15:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(241f, 1.192f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, -90f, 0);
                break;
        }
    }

    private void CheckForRateUs()
    {
          // The menu opens only while RateUsStatus is 0 and the level index is even, for example
          // on levels 2 and 4, and also on the default 0.
          if(PlayerPrefs.GetInt("RateUsStatus",0)==0 && PlayerPrefs.GetInt("CurrentLevel",0) % 2 == 0)
        {
            Instantiate(Resources.Load("Menu/RateUsMenu"));
        }
    }

    void HideEveryThing()
    {
        // The activeSelf checks skip SetActive when the HUD is already in the wanted state.
        if (hudMenu.activeSelf)
        {
            hudMenu.SetActive(false);

        }
    }

    void ShowEveryThing()
    {
        if (!hudMenu.activeSelf)
        {
            hudMenu.SetActive(true);

        }
    }

    void InstanstiateDescriptionPopup()
    {
        Instantiate(Resources.Load("Description"));
    }

    void LoadAds()
    {
    }
    
    /// <summary>
    /// carToSwap is one-based: passing 2 selects Players[1]. The 0.5 s wait runs on scaled time, so
    /// it does not finish while Time.timeScale is 0.
    /// </summary>
    IEnumerator SwapVehical(int carToSwap)
    {
        yield return new WaitForSeconds(0.5f);
        carToSwap--;
        // The old vehicle's pose and velocity are read before its root is deactivated, and before
        // activePlayer changes.
        vehicalPosition = Players[Constants.activePlayer].transform.position;
        vehicalRotaton = Players[Constants.activePlayer].transform.eulerAngles;
        EffectRotation = Players[Constants.activePlayer].transform.rotation;
        vehicalSpeed = Players[Constants.activePlayer].GetComponent<Rigidbody>().velocity;
        vehicalPositionForEffect = vehicalPosition;
        // The offset uses GameManager's own transform, so the effect is placed one unit from the
        // vehicle along a direction set by this object's rotation, not the vehicle's.
        vehicalPositionForEffect += transform.InverseTransformDirection(Vector3.forward);
        Players[Constants.activePlayer].transform.root.gameObject.SetActive(false);
        GameObject.FindGameObjectWithTag("MainCamera").SendMessage("PlayerCarNull");
        Instantiate(Effect, vehicalPositionForEffect, EffectRotation);
        // Invoke also counts scaled time, and TimeScale sets the time scale back to 1 after 0.3 s.
        Invoke("TimeScale", 0.3f);
        Players[carToSwap].transform.root.gameObject.SetActive(true);
        Constants.activePlayer = carToSwap;
        Players[carToSwap].transform.position = vehicalPosition;
        Players[carToSwap].transform.eulerAngles = vehicalRotaton;
        // The old velocity is added to whatever velocity the new vehicle already has, so a vehicle
        // at rest simply takes over the old speed.
        Players[carToSwap].GetComponent<Rigidbody>().velocity = Players[carToSwap].GetComponent<Rigidbody>().velocity + vehicalSpeed;

    }

    void TimeScale()
    {
        Time.timeScale = 1;
    }

}
