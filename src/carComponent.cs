/*
 * Runs one race car's item gameplay in Unity. It picks a random item from a trigger, fires it on
 * demand or when the AI's ray finds a car, and applies or undoes the effects of items that hit
 * this car. Start caches components and records the base top speed, motor peak and wheel friction,
 * then turns each Nivel_* level into multipliers; every boost or hit later scales or restores from
 * those saved values. Timed effects end in coroutines started by name, which ActivatePowUp stops
 * when a new item replaces a running one. Update also handles being flattened, boomerang hits, AI
 * braking, sound toggles and water audio.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//This script manages the main mechanics of the car, as power up pickup, power up mechanics, and so forth.
public class carComponent : MonoBehaviour
{
    /// <summary>
    /// //|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|
    /// PRIVATE VARIABLES
    /// //|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|
    /// </summary>
    private List<int> PwBuenos1 = new List<int>();
    /// <summary>
    /// The lists ending in 1 are the pools Dame_PowerUp draws from when the race position it reads
    /// is 1. The other three serve every other position. The values are item indices in the
    /// ActivatePowUp switch, 0 Turbo through 6 Apisonadora. All six lists are filled in Start.
    /// </summary>
    private List<int> PwRegulares1 = new List<int>();
    private List<int> PwMalos1 = new List<int>();

    /// <summary>
    /// An index may sit in several pools. Repeating an index inside one list would raise its
    /// chance, since Dame_PowerUp picks a list entry uniformly.
    /// </summary>
    private List<int> PwBuenos = new List<int>();
    private List<int> PwRegulares = new List<int>();
    private List<int> PwMalos = new List<int>();


    //Car Implied components, as control, sound, shield, controller, race manager, and so forth.
    private CarControl control;
    private CarSound carAudio;
    private shieldSpawn enableShield;

    /// <summary>
    /// Both are read from this GameObject in Start. The first receives brake, throttle and
    /// handbrake input for flattened or backing AI cars. The second's estoyDesviandome flag is
    /// raised while a rear contact steers this car aside.
    /// </summary>
    private IRDSCarControllInput controlInp;
    private IRDSCarControllInputEdys controlInpEddys;

    private RaceManager raceMan;
    private carManager carMan;

    private IRDSLevelLoadVariables loadedStettings;
    /// <summary>
    /// Found once in Start; Dame_Mi_pos walks its driver list to choose a boomerang target.
    /// </summary>
    private IRDSStatistics statistics;

    private GameObject playerCar;

    /// //|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|

    //Multiple sounds, as the engine sound, skid sound, and every power up sound.
    public AudioClip engineClip;
    public AudioClip skidClip;

    /// <summary>
    /// Indexed by powUpindex when an item is picked up, so it needs an entry for every index up to
    /// 6.
    /// </summary>
    public AudioClip[] powerClips;
    /// <summary>
    /// These hit clips play on carRecibirPowerUp when this car takes the matching item and sound is
    /// on.
    /// </summary>
    public AudioClip reciboHielo;
    public AudioClip reciboNeumatico;
    public AudioClip reciboApisonadora;
    public AudioClip reciboBoomerang;

    //The colliders of the car.
    public Collider carBody;

    /// //|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|    
    /// OBJECTS USED BY THE POWERUPS
    //This is the prefab of the shield, the shield around the car.
    public Transform shieldPref;

    //This is the prefab of the oil.
    public GameObject aceitePref;
    /// <summary>
    /// Spawn point for the oil prefab, which uses both its position and its rotation, while ice,
    /// Apisonadora, tire and boomerang use launcher positions.
    /// </summary>
    public Transform aceiteInstancia;

    //This is the launcher, the main spawn position of every power up. (Boomerang, ice, tires)
    public Transform Lanzador;

    //This are the prefabs of the ice and the tires.
    public GameObject cubitoHielo;
    public GameObject neumaticoPref;

    /// //|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|
    private Transform cubitoHieloInst;
    public GameObject sensor;

    //The turbo object, always spawned and shown but disabled.
    public GameObject turboPart;

    public GameObject Boomerang;
    public GameObject ApisonadoraPref;
    public GameObject ApisonadoraPrefTrans;

    /// //|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|    

    //All the sounds that are synced with their GameObject.
    public int powUpindex;
    public AudioListener carListener;
    /// <summary>
    /// Update enables or disables carSoundSource, carEngineSource and carSkidSource every frame
    /// from the pause flag and GameManager.Sonido_Status.
    /// </summary>
    public AudioSource carSoundSource;
    public AudioSource carEngineSource;
    public AudioSource carSkidSource;
    /// <summary>
    /// carPowerUp plays the pickup clip and carRecibirPowerUp the being-hit clips; the per-frame
    /// pause check in Update leaves both of them alone.
    /// </summary>
    public AudioSource carPowerUp;
    public AudioSource carRecibirPowerUp;

    /// //|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|    


    //The cameras of the car
    public Camera camaraClasica;
    public Camera camaraExt;
    /// <summary>
    /// Overwritten in Start with the SmoothFollow found on camaraExt, so any value set here is
    /// replaced.
    /// </summary>
    public SmoothFollow camaraExtScript;
    public Camera camaraCasco;
    /// <summary>
    /// Its renderer is hidden only in changeCam case 1, the casco camera view, and shown again by
    /// cases 0 and 2.
    /// </summary>
    public Transform Casco;

    //Checking if the car is from the AI or from the player.                                                        
    public bool soyIA;
    /// <summary>
    /// Its name builds the Blob lookup path in Awake, and its rotation aims every ice cube thrown
    /// by Ice.
    /// </summary>
    public GameObject mainObject;

    /// //|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|
    /// //|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|//|

    /// Items stats

    private bool hitByIce;
    /// <summary>
    /// hitByIce and hitByTire make FixedUpdate add spin torque on each physics step while set;
    /// iceTimer and tireTimer clear them through offIce and offTire.
    /// </summary>
    private bool hitByTire;
    /// <summary>
    /// Base wheel friction recorded in Start before any item changes it. offIce and the boomerang
    /// recovery in Update both restore from these four fields.
    /// </summary>
    private float iceForwardGrip;
    private float iceSidewaysGrip;
    private float iceForwardDrift;
    private float iceSidewaysDrift;
    /// <summary>
    /// PrfPeak and miVelocidadMaxima hold the base motor peak and top speed. Turbo and Apisonadora
    /// multiply these saved values, never the current ones, so repeated boosts do not compound.
    /// </summary>
    private float PrfPeak;

    /// <summary>
    /// Every Nivel_* level is read once, when Start calls the matching nivel function; changing it
    /// later has no effect until that function runs again. Each table covers levels 1 to 14.
    /// </summary>
    public int Nivel_Turbo;
    private float turboMultiplicador_Power;
    private float turboMultiplicador_Time;

    public int Nivel_Apisonadora;
    private float apisonadoraMultiplicador_Power;
    private float apisonadoraMultiplicador_Time;

    public int Nivel_Aceite;
    private float aceiteMultiplicador_Size;
    private float aceiteMultiplicador_Time;

    public int Nivel_Safety;
    private float safetyMultiplicador_Time;

    public int Nivel_Boomerang;
    private float boomerangMultiplicador_Velocity;
    private float boomerangMultiplicador_Angle;
    private float boomerangMultiplicador_Size;

    public int Nivel_Rueda;
    private float neumaticoMultiplicador_Size;
    /// <summary>
    /// Sent to each thrown tire as rebotes_Nivel by Neumatico.
    /// </summary>
    private int neumaticoMultiplicador_Number;

    public int Nivel_Hielo;
    /// <summary>
    /// Chooses the Ice switch case, and that case throws this many cubes.
    /// </summary>
    private int hieloMultiplicador_Number;
    private float hieloMultiplicador_Size;

    private float miVelocidadMaxima;

    /// <summary>
    /// While false, Update nulls RaceManager's Monaco references each frame on any level other than
    /// 06_Monaco.
    /// </summary>
    private bool monacoDone = false;

    //Whether the car holds a power up.
    public bool powUp;
    //Power ups currently in use.
    private bool usandoTurbo;
    /// <summary>
    /// The usando flags mark timed items still running. ActivatePowUp checks them to stop the timer
    /// and undo the effect before applying a new item.
    /// </summary>
    private bool usandoSafety;
    private bool usandoApisonadora;

    /// <summary>
    /// Latches so each hit sound plays once per flattening or boomerang hit instead of every frame.
    /// Update clears the latch when the effect ends.
    /// </summary>
    public bool sonidoApiDone;
    private bool sonidoBoomerDone;

    private RaycastHit hit;
    /// <summary>
    /// The same Transform object as Lanzador, assigned in Start, so rotating one rotates the other.
    /// </summary>
    private Transform AI_PowerUp;
    private GameObject AI_Ray_Collision;

    //Boomerang Stutd.
    private float BooVel;
    /// <summary>
    /// Boomerang speed, spin and lifetime come from NivelBoomerang and are handed to each thrown
    /// boomerang by Boomer.
    /// </summary>
    private float BooRot;
    private float BooTm;



    //APISONADORA : AI
    public bool Estoy_chafado = false;
    /// <summary>
    /// Seconds spent flattened, summed in Update from Time.deltaTime; the flattened state ends once
    /// this passes 6.
    /// </summary>
    public float Tm_chafado = 0f;
    /// <summary>
    /// Current Apisonadora instance. Apisonadora destroys it before making a new one, and
    /// offApisonadora destroys it when the item ends.
    /// </summary>
    private GameObject Api;

    /// <summary>
    /// Public flag; while true, Update removes all grip and counts Tm_boom toward 4 seconds.
    /// </summary>
    public bool me_ha_dado_boomerang;
    public float Tm_boom = 0f;
    /// <summary>
    /// True while an item is being fired or a timed item runs. Instant items set it back to false
    /// before returning, and the off functions clear it.
    /// </summary>
    public bool PowerUp_Activado = false;
    private GameObject blobCoche;
    //Desviate vars
    private bool desvioDerecha;
    /// <summary>
    /// desvioDerecha and desvioIzquierda are raised by desviate for one second after a rear contact
    /// on the matching side.
    /// </summary>
    private bool desvioIzquierda;

    void Awake()
    {
        // GameObject.Find with a slash path looks for a child named Blob under an object with
        // mainObject's name. It returns null when none exists, so such a child must exist for the
        // SetActive call below.
        blobCoche = GameObject.Find(mainObject.name + "/Blob");

        // Quality index 0 is the first entry in the project's quality list; at that setting the
        // blob object is switched off.
        if (QualitySettings.GetQualityLevel() == 0) { blobCoche.SetActive(false); }
    }

    void Start()
    {
        // Position-1 pools, named by the ActivatePowUp indices: PwBuenos1 holds Turbo, Shield and
        // Oil; PwRegulares1 holds Apisonadora, Ice and Neumatico; PwMalos1 holds Ice, Neumatico
        // and Boomer.
        PwBuenos1.Add(0);
        PwBuenos1.Add(1);
        PwBuenos1.Add(2);

        PwRegulares1.Add(6);
        PwRegulares1.Add(3);
        PwRegulares1.Add(4);

        PwMalos1.Add(3);
        PwMalos1.Add(4);
        PwMalos1.Add(5);


        // Pools for other positions: PwBuenos holds Turbo, Ice, Neumatico, Boomer and Apisonadora;
        // PwRegulares holds Boomer, Shield and Neumatico; PwMalos holds Shield and Oil.
        PwBuenos.Add(0);
        PwBuenos.Add(3);
        PwBuenos.Add(4);
        PwBuenos.Add(5);
        PwBuenos.Add(6);

        PwRegulares.Add(5);
        PwRegulares.Add(1);
        PwRegulares.Add(4);

        PwMalos.Add(1);
        PwMalos.Add(2);


        statistics = FindObjectOfType(typeof(IRDSStatistics)) as IRDSStatistics;
        // The typeof-and-as form yields null when the component is absent. controlInp is used for
        // AI and flattened braking, controlInpEddys in the collision callbacks.
        controlInp = gameObject.GetComponent(typeof(IRDSCarControllInput)) as IRDSCarControllInput;
        controlInpEddys = gameObject.GetComponent(typeof(IRDSCarControllInputEdys)) as IRDSCarControllInputEdys;

        monacoDone = false;

        //THE LAUNCHER FOR THE AI IS USED FOR HIS RAYCAST. THIS LAUNCHER ROTATION IS THE BEST FOR THIS RAYCAST.
        AI_PowerUp = Lanzador;
        // Because AI_PowerUp and Lanzador are the same Transform, this 270 degree yaw also turns
        // the launcher that items use. One example is the Apisonadora parented to it. The turn is
        // applied once per Start.
        AI_PowerUp.Rotate(0, 270, 0);

        //Find the managers.
        raceMan = GameObject.Find("Logica_Juego/RaceManager").GetComponent<RaceManager>();
        // Both managers are found by scene path or name, so the scene needs
        // Logica_Juego/RaceManager and a CarManager object. Otherwise GetComponent is called on
        // null and Start throws.
        carMan = GameObject.Find("CarManager").GetComponent<carManager>();

        //Components of the car.
        control = gameObject.GetComponent<CarControl>();
        carAudio = gameObject.GetComponent<CarSound>();
        enableShield = shieldPref.gameObject.GetComponent<shieldSpawn>();
        camaraExtScript = camaraExt.GetComponent<SmoothFollow>();

        // bool is a value type, so carManager receives powUp's value at this moment, not a live
        // link that follows later pickups.
        carMan.powerUpCogido = powUp;


        //Ice
        turboPart.SetActive(false);
        // Base friction, motor peak and top speed are recorded before any item can alter them.
        // Every undo path, offIce, offTurbo, offApisonadora and the boomerang recovery, restores
        // from these fields.
        iceForwardGrip = control.ForwardWheelFriction.grip;
        iceSidewaysGrip = control.SidewaysWheelFriction.grip;
        iceForwardDrift = control.ForwardWheelFriction.drift;
        iceSidewaysDrift = control.SidewaysWheelFriction.drift;
        PrfPeak = control.motorPerformancePeak;
        miVelocidadMaxima = control.maxSpeed;

        //Get every item level
        nivelTurbo();
        nivelAceite();
        nivelHielo();
        nivelSafety();
        nivelNeumatico();
        NivelBoomerang();
        NivelApisonadora();


    }

    void Update()
    {
        // Flattened state: the car brakes fully with drag 2 on every frame. Once more than 6
        // seconds have passed, the flag and sound latch clear, drag returns to 0 and the y scale
        // goes back to 1.
        if (Estoy_chafado)
        {
            if (GameManager.Sonido_Status && !sonidoApiDone)
            {
                carRecibirPowerUp.PlayOneShot(reciboApisonadora);
                Debug.Log("SONIDOAPI");
                sonidoApiDone = true;
            }

            // The brake is written every frame while flattened, so it holds for the whole period.
            controlInp.setBrakeInput(1f);
            rigidbody.drag = 2f;
            Tm_chafado += Time.deltaTime;
            if (Tm_chafado > 6f)
            {
                Estoy_chafado = false;
                sonidoApiDone = false;
                rigidbody.drag = 0f;
                // localScale is a struct, so it is copied, changed and assigned back; only the y
                // component is reset.
                Vector3 scailV = transform.localScale;
                scailV.y = 1;
                transform.localScale = scailV;
            }
        }
        // Boomerang hit: all four friction values and the angular drag go to 0 every frame, so the
        // car slides and spins freely. After more than 4 seconds Tm_boom resets and friction
        // returns to the values saved in Start.
        if (me_ha_dado_boomerang)
        {
            if (GameManager.Sonido_Status && !sonidoBoomerDone)
            {
                carRecibirPowerUp.PlayOneShot(reciboBoomerang);
                Debug.Log("SONIDOBOOMER");
                sonidoBoomerDone = true;
            }
            rigidbody.drag = 0.2f;
            rigidbody.angularDrag = 0f;
            control.ForwardWheelFriction.grip = 0f;
            control.SidewaysWheelFriction.grip = 0f;
            control.ForwardWheelFriction.drift = 0f;
            control.SidewaysWheelFriction.drift = 0f;
            Tm_boom += Time.deltaTime;
            if (Tm_boom > 4f)
            {
                Tm_boom = 0f;
                rigidbody.drag = 0;
                // Drag and angular drag are written back as fixed numbers rather than saved ones,
                // so whatever the Rigidbody had before the hit is replaced.
                rigidbody.angularDrag = 0.55f;
                control.ForwardWheelFriction.grip = iceForwardGrip;
                control.SidewaysWheelFriction.grip = iceSidewaysGrip;
                control.ForwardWheelFriction.drift = iceForwardDrift;
                control.SidewaysWheelFriction.drift = iceSidewaysDrift;
                me_ha_dado_boomerang = false;
                sonidoBoomerDone = false;
            }
        }

        if (soyIA)
        {
            // AI only: a negative control.velocidad gets zero throttle with full brake and
            // handbrake on that frame. Then the AI may fire its item.
            float velStatus = control.velocidad;
            if (velStatus < 0)
            {
                controlInp.setThrottleInput(0);
                controlInp.setBrakeInput(1);
                controlInp.setHandBrakeInput(1);
            }
            IAPowerUp();
        }
        // While monacoDone stays false on other levels, the three Monaco references are nulled
        // again each frame.
        if (Application.loadedLevelName != "06_Monaco" && !monacoDone)
        {
            raceMan.techoMonaco = null;
            raceMan.columnasMonaco = null;
            raceMan.monacoLuzTunel = null;
        }


        //Turn off the sounds if pause is on.
        if (raceMan.togglePause)
        {
            // Paused: the three car sources are disabled. They are enabled again on the first
            // unpaused frame with sound on.
            carSoundSource.enabled = false;
            carEngineSource.enabled = false;
            carSkidSource.enabled = false;
        }
        //Turn off the sounds if they are turned off from the menu.
        else if (!GameManager.Sonido_Status)
        {
            carSoundSource.enabled = false;
            carEngineSource.enabled = false;
            carSkidSource.enabled = false;
        }
        else
        {
            carSoundSource.enabled = true;
            carEngineSource.enabled = true;
            carSkidSource.enabled = true;
            // The impact volume range is reset to 0.5 to 0.8 on every frame with sound on.
            carAudio.impactMinVolume = 0.5f;
            carAudio.impactMaxVolume = 0.8f;
        }

        //If the car is in the water. (Island map stuff)
        if (CarMain.enAgua)
        {
            //Set the engine and skid sounds to an empty one when in water.
            if (carAudio.EngineAudio.clip != null)
            {
                // The null check means the clips are cleared only on the first frame in water, not
                // again on every later frame.
                carAudio.EngineAudio.clip = null;
                carAudio.SkidAudio.clip = null;
            }
        }
        //If sound are turned on (From the menu) and the audio is not the default, means that the car is outside the water.
        else if (carAudio.EngineAudio.clip != engineClip && GameManager.Sonido_Status)
        {
            // Restores engine and skid clips once after leaving water, since the comparison with
            // engineClip is false afterwards. With sound off the clips stay null until sound
            // returns.
            carAudio.EngineAudio.clip = engineClip;
            carAudio.SkidAudio.clip = skidClip;
        }
    }

    /// <summary>
    /// Called each frame for AI cars by Update. The ray starts at the launcher and follows its
    /// forward axis after the 270 degree turn from Start. Physics.Raycast without a distance tests
    /// to infinity; the debug ray only draws the first 50 units. Any Car_Layer hit while holding an
    /// item fires it. Oil, index 2, fires as soon as it is held, whatever the ray sees.
    /// ActivatePowUp clears powUp, so one frame never fires twice.
    /// </summary>
    public void IAPowerUp()
    {
        //Raycast to detect if there is another car.
        Vector3 RayPosition = AI_PowerUp.TransformDirection(Vector3.forward);
        Debug.DrawRay(AI_PowerUp.position, RayPosition * 50f, Color.red);

        if (Physics.Raycast(AI_PowerUp.position, RayPosition, out hit))
        {
            // Compares the hit object's layer, not the collider's tag, to the layer named
            // Car_Layer.
            if (hit.transform.gameObject.layer == LayerMask.NameToLayer("Car_Layer"))
            {
                // Kept for the car the ray hit on the latest frame that met Car_Layer.
                AI_Ray_Collision = hit.transform.gameObject;
                //if the raycast detects another car.
                if (powUp)
                {
                    ActivatePowUp(powUpindex);
                }

            }
        }
        if (powUp && powUpindex == 2)
        {
            ActivatePowUp(powUpindex);
        }
    }

    /// <summary>
    /// While a flag is set, torque about world up is added on every physics step, so the spin
    /// builds for the whole timer: 5 seconds for ice, 1.5 for a tire. The default ForceMode.Force
    /// scales each push by the fixed timestep.
    /// </summary>
    void FixedUpdate()
    {
        //If every item of the collision is activated, call the function with torque to move the car in any direction because of the ice or the tire.
        if (hitByIce)
        {
            gameObject.rigidbody.AddTorque(Vector3.up * 10000);
        }

        if (hitByTire)
        {
            gameObject.rigidbody.AddTorque(Vector3.up * 500000);
        }
    }

    //When another car doesn't have any power up and it's in contact with the trigger of the power up cube.
    void OnTriggerEnter(Collider other)
    {
        // Only a PowerUp-tagged trigger counts, and only while no item is held, so a car keeps its
        // item until it fires it.
        if (other.tag == "PowerUp" && !powUp)
        {
            RandomPowUp();

            //If this is the player's car, the power up cube plays the sound of the power up.
            if (transform.tag == "Player")
            {
                // powUpindex was just set by RandomPowUp, so the cube plays the sound for the item
                // just won; the other object needs a powUpCube component.
                other.GetComponent<powUpCube>().SonidoPw(powUpindex);
            }
        }
    }
    /// <summary>
    /// Draws an item index. The race position comes from IRDSStatistics.GetCurrentCar() and stays 0
    /// when that returns null. Position 1 uses the pools ending in 1; every other position,
    /// including 0, uses the rest. Prob1 and Prob1 plus Prob2 act as cumulative cut-offs over
    /// Random.Range(0, 100), which returns 0 to 99.
    /// </summary>
    private int Dame_PowerUp()
    {

        int value = 0;
        int pos = 0;
        if (IRDSStatistics.GetCurrentCar() != null)
        {

            pos = IRDSStatistics.GetCurrentCar().racePosition;
        }

        // Defaults used when difficulty matches no branch, for example position 1 with a negative
        // Dificultad_General. Then aux 0 to 25 (26 values) takes the Malos pool, 26 to 75 (50) the
        // Regulares pool and 76 to 99 (24) the Buenos pool.
        int Prob1 = 25;
        int Prob2 = 50;
        int Prob3 = 25;

        if (pos == 1)
        {
            if (GameManager.Dificultad_General >= 2)
            {
                Prob1 = 90;
                Prob2 = 5;
                Prob3 = 5;
            }
            else if (GameManager.Dificultad_General == 1)
            {
                Prob1 = 70;
                Prob2 = 20;
                Prob3 = 10;
            }
            else if (GameManager.Dificultad_General == 0)
            {
                Prob1 = 60;
                Prob2 = 25;
                Prob3 = 15;
            }
            int aux = UnityEngine.Random.Range(0, 100);
            // The test is <=, so the first pool gets Prob1 plus 1 of the 100 values. With
            // Dificultad_General 2, aux 0 to 90 picks PwMalos1 (91 percent), 91 to 95 picks
            // PwRegulares1 (5 percent) and 96 to 99 picks PwBuenos1 (4 percent).
            if (aux <= Prob1) { value = PwMalos1[UnityEngine.Random.Range(0, PwMalos1.Count)]; }
            else if (aux <= Prob2 + Prob1) { value = PwRegulares1[UnityEngine.Random.Range(0, PwRegulares1.Count)]; }
            else { value = PwBuenos1[UnityEngine.Random.Range(0, PwBuenos1.Count)]; }
        }
        else
        {
            // Other positions mirror the first: lower difficulty moves weight toward PwBuenos,
            // while difficulty 1 or above keeps the 25 and 50 defaults.
            if (GameManager.Dificultad_General <= -2)
            {
                Prob1 = 5;
                Prob2 = 5;
                Prob3 = 90;
            }
            else if (GameManager.Dificultad_General == -1)
            {
                Prob1 = 10;
                Prob2 = 20;
                Prob3 = 70;
            }
            else if (GameManager.Dificultad_General == 0)
            {
                Prob1 = 15;
                Prob2 = 25;
                Prob3 = 60;
            }
            int aux = UnityEngine.Random.Range(0, 100);
            // With Dificultad_General -1, aux 0 to 10 picks PwMalos (11 percent), 11 to 30 picks
            // PwRegulares (20 percent) and 31 to 99 picks PwBuenos (69 percent).
            if (aux <= Prob1) { value = PwMalos[UnityEngine.Random.Range(0, PwMalos.Count)]; }
            else if (aux <= Prob2 + Prob1) { value = PwRegulares[UnityEngine.Random.Range(0, PwRegulares.Count)]; }
            else { value = PwBuenos[UnityEngine.Random.Range(0, PwBuenos.Count)]; }
        }

        return value;
    }



    //Random power up function.
    private void RandomPowUp()
    {
        // GameManager.debug_powerUpTest 0 gives a normal draw, while 1 to 7 force index 0 to 6.
        // Any other value leaves powUpindex at its previous value, yet the car still counts as
        // holding an item.
        switch (GameManager.debug_powerUpTest)
        {
            case 0:
                powUpindex = Dame_PowerUp();
                break;
            case 1:
                powUpindex = 0;
                break;
            case 2:
                powUpindex = 1;
                break;
            case 3:
                powUpindex = 2;
                break;
            case 4:
                powUpindex = 3;
                break;
            case 5:
                powUpindex = 4;
                break;
            case 6:
                powUpindex = 5;
                break;
            case 7:
                powUpindex = 6;
                break;
        };
        powUp = true;

        if (GameManager.Sonido_Status)
        {
            // The pickup clip is looked up by the same index, so powerClips must reach index 6.
            carPowerUp.PlayOneShot(powerClips[powUpindex]);
        }

    }

    //Activate the power up depending on the random function, and if another power up is activated, the old one is turned off.
    public void ActivatePowUp(int index)
    {
        // Running timed items are stopped and undone first, so the new item starts from base
        // values. StopCoroutine with a string only cancels coroutines started by name, which is
        // how each timer here is started.
        if (usandoTurbo)
        {
            StopCoroutine("turboTimer");
            offTurbo();
        }
        if (usandoSafety)
        {
            StopCoroutine("shieldTimer");
            offShield();
        }
        if (usandoApisonadora)
        {
            StopCoroutine("ApisonadoraTimer");
            offApisonadora();
        }
        // Index mapping: 0 Turbo, 1 Shield, 2 Oil, 3 Ice, 4 Neumatico, 5 Boomer, 6 Apisonadora.
        // Any other value fires nothing but still uses up the held item below.
        switch (index)
        {

            case 0:
                Turbo();
                break;

            case 1:
                Shield();
                break;

            case 2:
                Oil();
                break;

            case 3:
                Ice();
                break;
            case 4:
                Neumatico();
                break;
            case 5:
                Boomer();
                break;
            case 6:
                Apisonadora();
                break;

        }
        powUp = false;
    }



    /// <summary>
    /// Index 0 enables camaraExt, 1 the casco camera with the Casco model hidden, and 2
    /// camaraClasica; other values change nothing. Cases 0 and 2 set the casco camera to 14 degrees
    /// of pitch and move the active camera to CamaraWOw.campos. On 06_Monaco, case 0 makes roof and
    /// columns transparent, case 1 diffuse, and case 2 only activates them.
    /// </summary>
    public void changeCam(int index)
    {
        switch (index)
        {
            case 0:
                camaraClasica.enabled = false;
                camaraCasco.enabled = false;
                Casco.renderer.enabled = true;
                camaraExt.enabled = true;
                camaraExt.transform.position = CamaraWOw.campos; //Fix PosExt cam.
                camaraCasco.transform.localRotation = Quaternion.Euler(14, 0, 0);
                if (Application.loadedLevelName == "06_Monaco")
                {
                    raceMan.techoMonaco.renderer.material = raceMan.monacoTransparent;
                    raceMan.columnasMonaco.renderer.material = raceMan.monacoTransparent;
                }
                break;

            case 1:
                camaraClasica.enabled = false;
                camaraExt.enabled = false;
                Casco.renderer.enabled = false;
                camaraCasco.enabled = true;
                if (Application.loadedLevelName == "06_Monaco")
                {
                    raceMan.techoMonaco.renderer.material = raceMan.monacoDiffuse;
                    raceMan.columnasMonaco.renderer.material = raceMan.monacoDiffuse;
                }

                break;

            case 2:
                camaraCasco.transform.localRotation = Quaternion.Euler(14, 0, 0);
                camaraClasica.enabled = true;
                camaraClasica.transform.position = CamaraWOw.campos;//Fix PosClass cam.
                camaraCasco.enabled = false;
                Casco.renderer.enabled = true;
                camaraExt.enabled = false;
                if (Application.loadedLevelName == "06_Monaco")
                {
                    raceMan.techoMonaco.SetActive(true);
                    raceMan.columnasMonaco.SetActive(true);
                }
                break;

        }
    }

    void Apisonadora()
    {
        usandoApisonadora = true;
        PowerUp_Activado = true;
        // DestroyImmediate removes a leftover instance at once, so two never sit under Lanzador
        // together.
        if (Api != null)
        {
            DestroyImmediate(Api);
        }

        int toggleCam = 0;
        // The PlayerPrefs key toggleCamera picks the prefab: a missing key or 0 uses
        // ApisonadoraPref, and any other value uses ApisonadoraPrefTrans.
        if (PlayerPrefs.HasKey("toggleCamera")) { toggleCam = PlayerPrefs.GetInt("toggleCamera"); }
        if (toggleCam == 0)
        {
            Api = Instantiate(ApisonadoraPref, Lanzador.transform.position, Lanzador.transform.rotation) as GameObject;
        }
        else
        {
            Api = Instantiate(ApisonadoraPrefTrans, Lanzador.transform.position, Lanzador.transform.rotation) as GameObject;
        }
        // After parenting, the local position and angle are set relative to Lanzador, so the
        // object rides with the launcher.
        Api.transform.parent = Lanzador;
        Api.transform.localPosition = new Vector3(0f, -0.42f, -4.2f);
        Api.transform.localEulerAngles = new Vector3(56, 0, 0);
        Api.animation.Play();
        if (GameManager.Sonido_Status)
        {
            carSoundSource.PlayOneShot(raceMan.powerUpsSounds[6]);
        }
        // The boost follows the Turbo pattern. Level 6 gives 1.15, so a saved top speed of 200
        // becomes 230 for 5 seconds, and motor peak scales the same way.
        control.maxSpeed = miVelocidadMaxima * this.apisonadoraMultiplicador_Power;
        control.motorPerformancePeak = PrfPeak * this.apisonadoraMultiplicador_Power;
        turboPart.SetActive(true);
        // Started by name so ActivatePowUp can stop it; the duration comes from NivelApisonadora.
        StartCoroutine("ApisonadoraTimer", apisonadoraMultiplicador_Time);
    }

    /// <summary>
    /// Instant item. It spawns at the child PowerUp/Lanzador facing the car's rotation, schedules
    /// destruction after BooTm seconds, then sets target, speed and spin. Speed adds the car's own:
    /// at level 4 with control.velocidad 30, vel_pos is 20 + 30 = 50. The target is null when
    /// Dame_Mi_pos finds no car ahead.
    /// </summary>
    void Boomer()
    {
        PowerUp_Activado = true;
        GameObject Boo;
        Boo = Instantiate(Boomerang, transform.Find("PowerUp/Lanzador").transform.position, this.gameObject.transform.rotation) as GameObject;
        if (GameManager.Sonido_Status)
        {
            carSoundSource.PlayOneShot(raceMan.powerUpsSounds[5]);
        }
        // Destroy with a delay only schedules removal, so the setup below still works on a live
        // object.
        Destroy(Boo, this.BooTm);
        Boo.GetComponent<Boomerang>().Target = Dame_Mi_pos();
        Boo.GetComponent<Boomerang>().vel_pos = this.BooVel + control.velocidad;
        Boo.GetComponent<Boomerang>().vel_rot = this.BooRot;
        PowerUp_Activado = false;
    }

    /// <summary>
    /// Returns the driver one position ahead of this car (the thrower), or null when this
    /// car is first. If several drivers share that position, the last one listed wins.
    /// </summary>
    GameObject Dame_Mi_pos()
    {
        GameObject _target = null;
        // The position comes from this car's own IRDSCarControllerAI, so the component must be
        // present on the thrower.
        int pos = GetComponent<IRDSCarControllerAI>().racePosition;
        if (pos > 1)
        {
            // At position 3, the loop keeps the driver whose racePosition is 2.
            foreach (IRDSCarControllerAI p in statistics.GetAllDrivers())
            {
                if (p.racePosition == pos - 1)
                {
                    _target = p.gameObject;
                }
            }
        }
        return _target;

    }
    /// <summary>
    /// Acts only on cars other than the current player car, matched by name: GetCarName() plus
    /// (Clone). The first contact point is expressed in the other car's local space, and its
    /// quadrant picks the desviate arguments (right side, front side). For example, local point
    /// (0.8, 0, -1.5) has x &gt; 0 and z &lt; 0, so desviate(true, false) raises desvioDerecha. A
    /// point with x or z exactly 0 matches no branch.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (IRDSStatistics.GetCurrentCar() != null)
        {
            if (this.gameObject.name != IRDSStatistics.GetCurrentCar().GetCarName() + "(Clone)")
            {
                if (other.gameObject.layer == 31)   //Layer de los enemigos
                {
                    ContactPoint contactPoint = other.contacts[0];
                    Vector3 relative = other.transform.InverseTransformPoint(contactPoint.point);

                    if (relative.x < 0 && relative.z < 0)   //Left back corner                            
                    {
                        StartCoroutine(desviate(false, false));
                    }
                    else if (relative.x > 0 && relative.z < 0)  //Right back corner                            
                    {
                        StartCoroutine(desviate(true, false));
                    }
                    else if (relative.x < 0 && relative.z > 0)//Left front corner                            
                    {
                        StartCoroutine(desviate(false, true));
                    }
                    else if (relative.x > 0 && relative.z > 0)//Right front corner                            
                    {
                        StartCoroutine(desviate(true, true));
                    }
                }
            }
        }
    }
    //Collision with the player's car
    void OnCollisionStay(Collision other)
    {
        // Same filters as OnCollisionEnter, run on every physics step while touching. A contact
        // behind the other car's centre keeps estoyDesviandome set and steers slightly: -0.1 for
        // the left rear quadrant, 0.1 for the right. Front contacts do nothing here.
        if (IRDSStatistics.GetCurrentCar() != null)
        {
            if (this.gameObject.name != IRDSStatistics.GetCurrentCar().GetCarName() + "(Clone)")
            {
                if (other.gameObject.layer == 31)   //Layer de los enemigos
                {
                    ContactPoint contactPoint = other.contacts[0];
                    Vector3 relative = other.transform.InverseTransformPoint(contactPoint.point);

                    if (relative.x < 0 && relative.z < 0)   //Left back corner 
                    {
                        controlInpEddys.estoyDesviandome = true;
                        control.steerInput = -0.1f;
                    }
                    else if (relative.x > 0 && relative.z < 0)  //Right back corner 
                    {
                        controlInpEddys.estoyDesviandome = true;
                        control.steerInput = 0.1f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears the flag on any collision exit, with no layer or player check, so leaving any contact
    /// ends the steer-aside state.
    /// </summary>
    void OnCollisionExit(Collision other)
    {
        controlInpEddys.estoyDesviandome = false;
    }

    /// <summary>
    /// Rear contacts (longitudinal false) raise estoyDesviandome and the side flag; front contacts
    /// raise nothing. In both cases all three flags are cleared after 1 second. A coroutine that
    /// ends later also clears flags raised by another one.
    /// </summary>
    IEnumerator desviate(bool horizontal, bool longitudinal)
    {
        if (horizontal && longitudinal) //front right
        {
            ;
        }
        else if (horizontal && !longitudinal)   //right
        {
            Debug.Log("RB");
            controlInpEddys.estoyDesviandome = true;
            desvioDerecha = true;
        }
        else if (!horizontal && longitudinal)   //front left
        {
            ;
        }
        else    //left
        {
            Debug.Log("LB");
            controlInpEddys.estoyDesviandome = true;
            desvioIzquierda = true;
        }
        Debug.Log("ANTES YIELD");

        yield return new WaitForSeconds(1);

        Debug.Log("DESPUES YIELD");

        desvioDerecha = false;
        desvioIzquierda = false;
        controlInpEddys.estoyDesviandome = false;
    }

    //When you are hit with an ice cube, the car loses the grip of its wheels.
    public void iceHit()
    {
        // Friction drops to 0, a 10000 push along world forward is added, and hitByIce starts the
        // FixedUpdate spin. Restarting iceTimer means a second hit within 5 seconds extends the
        // slide to 5 seconds from that hit.
        if (GameManager.Sonido_Status)
        {
            carRecibirPowerUp.PlayOneShot(reciboHielo);
        }
        control.ForwardWheelFriction.grip = 0f;
        control.SidewaysWheelFriction.grip = 0f;
        control.ForwardWheelFriction.drift = 0f;
        control.SidewaysWheelFriction.drift = 0f;
        // Vector3.forward here is the world z axis, not the car's heading, because AddForce works
        // in world space.
        gameObject.rigidbody.AddForce(Vector3.forward * 10000);
        hitByIce = true;
        StopCoroutine("iceTimer");
        StartCoroutine("iceTimer");
    }

    //When you are hit by a tire, the car is pushed sideways and spins for a while.
    public void tireHit()
    {
        //Decide the direction of the rotation
        if (GameManager.Sonido_Status)
        {
            carRecibirPowerUp.PlayOneShot(reciboNeumatico);
        }
        // Integer Random.Range excludes its upper bound, so movement is -1 or 0, each about half
        // the time. 0 pushes along world +x and -1 along world -x. hitByTire then spins the car
        // until tireTimer ends 1.5 seconds later, and each hit restarts the timer.
        int movement = UnityEngine.Random.Range(-1, 1);
        if (movement >= 0)
        {
            gameObject.rigidbody.AddForce(Vector3.right * 1000, ForceMode.Impulse);
        }
        else
        {
            gameObject.rigidbody.AddForce(Vector3.right * -1000, ForceMode.Impulse);
        }
        hitByTire = true;
        StopCoroutine("tireTimer");
        StartCoroutine("tireTimer");
    }

    //Turbo
    public void Turbo()
    {
        // Timed boost from the saved base values. Level 5 multiplies by 1.29 for 3.5 seconds, so a
        // top speed of 200 becomes 258. offTurbo restores the base when turboTimer ends or
        // ActivatePowUp replaces the item.
        usandoTurbo = true;
        PowerUp_Activado = true;
        if (GameManager.Sonido_Status)
        {
            carSoundSource.PlayOneShot(raceMan.powerUpsSounds[0]);
        }
        control.maxSpeed = miVelocidadMaxima * this.turboMultiplicador_Power;
        control.motorPerformancePeak = PrfPeak * this.turboMultiplicador_Power;
        turboPart.SetActive(true);
        StartCoroutine("turboTimer", turboMultiplicador_Time);

    }

    public void Shield()
    {
        usandoSafety = true;
        PowerUp_Activado = true;
        if (GameManager.Sonido_Status)
        {
            carSoundSource.PlayOneShot(raceMan.powerUpsSounds[1]);
        }
        // The body collider's object and the car both move to layer 8. offShield moves them back
        // to 31, the layer that other cars' collision callbacks test for.
        carBody.gameObject.layer = 8;
        gameObject.layer = 8;
        shieldPref.gameObject.GetComponent<Animator>().SetBool("hasShield", true);
        StartCoroutine("shieldTimer", safetyMultiplicador_Time);
    }

    public void Oil()
    {
        PowerUp_Activado = true;
        if (GameManager.Sonido_Status)
        {
            carSoundSource.PlayOneShot(raceMan.powerUpsSounds[2]);
        }
        GameObject Oil;
        Oil = (GameObject)Instantiate(aceitePref, aceiteInstancia.position, aceiteInstancia.rotation);
        // SendMessage calls nivelAceite_Size and nivelAceite_Time on the new object's components.
        // With the default options, Unity logs an error when no component has them.
        Oil.SendMessage("nivelAceite_Size", this.aceiteMultiplicador_Size);
        Oil.SendMessage("nivelAceite_Time", this.aceiteMultiplicador_Time);
        PowerUp_Activado = false;
    }

    public void Ice()
    {
        PowerUp_Activado = true;
        if (GameManager.Sonido_Status)
        {
            carSoundSource.PlayOneShot(raceMan.powerUpsSounds[3]);
        }
        GameObject C = null;
        GameObject C1 = null;
        GameObject C2 = null;
        GameObject C3 = null;
        GameObject C4 = null;
        GameObject C5 = null;
        GameObject C6 = null;
        // hieloMultiplicador_Number, 1 to 7 from nivelHielo, is the number of cubes thrown from
        // Lanzador.position. Each is aimed by mainObject's rotation, with pitch lowered 1 degree
        // outside case 1, and pushed by a relative forward force of 1000. Yaw bands per side are 5
        // to 15, 20 to 30 and 35 to 45 degrees. Even counts place their last cube on a random
        // side; other numbers throw nothing.
        switch (this.hieloMultiplicador_Number)
        {
            case 1:
                C = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x,
                            mainObject.transform.rotation.eulerAngles.y,
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                C.rigidbody.AddRelativeForce(Vector3.forward * 1000);
                break;
            case 2:
                C = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y,
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                // NumRandom1 is -1 or 0, so the second cube goes left or right about half the time
                // each.
                int NumRandom1 = UnityEngine.Random.Range(-1, 1);
                if (NumRandom1 < 0)
                {
                    C1 = (GameObject)Instantiate(
                            cubitoHielo,
                            Lanzador.position,
                            Quaternion.Euler(new Vector3(
                                mainObject.transform.rotation.eulerAngles.x - 1,
                                mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(-15, -5),
                                mainObject.transform.rotation.eulerAngles.z
                            ))
                        );
                    C1.rigidbody.AddRelativeForce(Vector3.forward * 1000); //Izquierda
                }
                else
                {
                    C2 = (GameObject)Instantiate(
                            cubitoHielo,
                            Lanzador.position,
                            Quaternion.Euler(new Vector3(
                                mainObject.transform.rotation.eulerAngles.x - 1,
                                mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(5, 15),
                                mainObject.transform.rotation.eulerAngles.z
                            ))
                        );
                    C2.rigidbody.AddRelativeForce(Vector3.forward * 1000); //Derecha
                }
                C.rigidbody.AddRelativeForce(Vector3.forward * 1000);
                break;
            // Three cubes: the centre one plus one in each inner band.
            case 3:
                C = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y,
                            0)
                        )
                    );
                C1 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(-15, -5),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                C2 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(5, 15),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                C.rigidbody.AddRelativeForce(Vector3.forward * 1000);
                C1.rigidbody.AddRelativeForce(Vector3.forward * 1000); //Izquierda
                C2.rigidbody.AddRelativeForce(Vector3.forward * 1000); //Derecha
                break;
            // Four cubes: case 3's three plus one in a middle band on a random side.
            case 4:
                C = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y,
                            0)
                        )
                    );
                C1 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(-15, -5),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                C2 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(5, 15),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                int NumRandom2 = UnityEngine.Random.Range(-1, 1);
                if (NumRandom2 < 0)
                {
                    C3 = (GameObject)Instantiate(
                            cubitoHielo,
                            Lanzador.position,
                            Quaternion.Euler(new Vector3(
                                mainObject.transform.rotation.eulerAngles.x - 1,
                                mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(-30, -20),
                                mainObject.transform.rotation.eulerAngles.z
                            ))
                        );
                    C3.rigidbody.AddRelativeForce(Vector3.forward * 1000); //Izquierda
                }
                else
                {
                    C4 = (GameObject)Instantiate(
                            cubitoHielo,
                            Lanzador.position,
                            Quaternion.Euler(new Vector3(
                                mainObject.transform.rotation.eulerAngles.x - 1,
                                mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(20, 30),
                                mainObject.transform.rotation.eulerAngles.z
                            ))
                        );
                    C4.rigidbody.AddRelativeForce(Vector3.forward * 1000); //Derecha
                }
                C.rigidbody.AddRelativeForce(Vector3.forward * 1000);
                C1.rigidbody.AddRelativeForce(Vector3.forward * 1000); //Izquierda
                C2.rigidbody.AddRelativeForce(Vector3.forward * 1000); //Derecha
                break;
            // Five cubes: the centre, both inner bands and both middle bands.
            case 5:
                C = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y,
                            0)
                        )
                    );
                C1 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(-15, -5),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                C2 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(5, 15),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                C3 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(-30, -20),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                C4 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(20, 30),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                C.rigidbody.AddRelativeForce(Vector3.forward * 1000);
                C1.rigidbody.AddRelativeForce(Vector3.forward * 1000); //Izquierda
                C2.rigidbody.AddRelativeForce(Vector3.forward * 1000); //Derecha
                C3.rigidbody.AddRelativeForce(Vector3.forward * 1000);
                C4.rigidbody.AddRelativeForce(Vector3.forward * 1000);
                break;
            // Six cubes: case 5's five plus one in an outer band on a random side.
            case 6:
                C = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y,
                            0)
                        )
                    );
                C1 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(-15, -5),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                C2 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(5, 15),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                C3 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(-30, -20),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                C4 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(20, 30),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                int NumRandom3 = UnityEngine.Random.Range(-1, 1);
                if (NumRandom3 < 0)
                {
                    C5 = (GameObject)Instantiate(
                            cubitoHielo,
                            Lanzador.position,
                            Quaternion.Euler(new Vector3(
                                mainObject.transform.rotation.eulerAngles.x - 1,
                                mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(-45, -35),
                                mainObject.transform.rotation.eulerAngles.z
                            ))
                        );
                    C5.rigidbody.AddRelativeForce(Vector3.forward * 1000); //Izquierda
                }
                else
                {
                    C6 = (GameObject)Instantiate(
                            cubitoHielo,
                            Lanzador.position,
                            Quaternion.Euler(new Vector3(
                                mainObject.transform.rotation.eulerAngles.x - 1,
                                mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(35, 45),
                                mainObject.transform.rotation.eulerAngles.z
                            ))
                        );
                    C6.rigidbody.AddRelativeForce(Vector3.forward * 1000); //Derecha
                }
                C.rigidbody.AddRelativeForce(Vector3.forward * 1000);
                C1.rigidbody.AddRelativeForce(Vector3.forward * 1000); //Izquierda
                C2.rigidbody.AddRelativeForce(Vector3.forward * 1000); //Derecha
                C3.rigidbody.AddRelativeForce(Vector3.forward * 1000);
                C4.rigidbody.AddRelativeForce(Vector3.forward * 1000);
                break;
            // Seven cubes: the centre plus all three bands on both sides.
            case 7:
                C = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y,
                            mainObject.transform.rotation.eulerAngles.z)
                        )
                    );
                C1 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(-15, -5),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                C2 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(5, 15),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                C3 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(-30, -20),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                C4 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(20, 30),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                C5 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(-45, -35),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                C6 = (GameObject)Instantiate(
                        cubitoHielo,
                        Lanzador.position,
                        Quaternion.Euler(new Vector3(
                            mainObject.transform.rotation.eulerAngles.x - 1,
                            mainObject.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(35, 45),
                            mainObject.transform.rotation.eulerAngles.z
                        ))
                    );
                C.rigidbody.AddRelativeForce(Vector3.forward * 1000);
                C1.rigidbody.AddRelativeForce(Vector3.forward * 1000); //Izquierda
                C2.rigidbody.AddRelativeForce(Vector3.forward * 1000); //Derecha
                C3.rigidbody.AddRelativeForce(Vector3.forward * 1000);
                C4.rigidbody.AddRelativeForce(Vector3.forward * 1000);
                C5.rigidbody.AddRelativeForce(Vector3.forward * 1000);
                C6.rigidbody.AddRelativeForce(Vector3.forward * 1000);
                break;
        }
        PowerUp_Activado = false;
    }

    public void Neumatico()
    {
        PowerUp_Activado = true;
        if (GameManager.Sonido_Status)
        {
            carSoundSource.PlayOneShot(raceMan.powerUpsSounds[4]);
        }
        GameObject Tire;

        // Instant item spawned at the child PowerUp/Lanzador with the car's rotation. Size and the
        // value sent as rebotes_Nivel come from nivelNeumatico: level 5 gives 1.02 and 5.
        Tire = Instantiate(neumaticoPref, transform.Find("PowerUp/Lanzador").transform.position, this.gameObject.transform.rotation) as GameObject;

        Tire.SendMessage("tamanyo_Nivel", this.neumaticoMultiplicador_Size);
        Tire.SendMessage("rebotes_Nivel", this.neumaticoMultiplicador_Number);

        PowerUp_Activado = false;
    }

    //Function to reset all the changes made by the turbo.
    public void offTurbo()
    {
        // Resets to the saved base, so no boost remains whether the timer ran out or ActivatePowUp
        // replaced the item.
        usandoTurbo = false;
        PowerUp_Activado = false;
        control.maxSpeed = miVelocidadMaxima;
        control.motorPerformancePeak = PrfPeak;
        turboPart.SetActive(false);
    }

    public void offApisonadora()
    {
        usandoApisonadora = false;
        PowerUp_Activado = false;
        // Destroy removes the instance at the end of the frame; speed and motor peak return to
        // base straight away.
        Destroy(Api);
        control.maxSpeed = miVelocidadMaxima;
        control.motorPerformancePeak = PrfPeak;
        turboPart.SetActive(false);
    }
    //Function to delete the shield of the safety power up.
    public void offShield()
    {
        usandoSafety = false;
        PowerUp_Activado = false;
        shieldPref.gameObject.GetComponent<Animator>().SetBool("hasShield", false);
        // Layer 31 is what OnCollisionEnter and OnCollisionStay on other cars test for, so those
        // checks apply to this car again.
        carBody.gameObject.layer = 31;
        gameObject.layer = 31;
    }

    //Restoring the original forward and sideways grip and drift.
    public void offIce()
    {
        Debug.Log("offIce");
        hitByIce = false;
        // Restores the friction saved in Start; iceTimer calls this 5 seconds after the latest ice
        // hit.
        control.ForwardWheelFriction.grip = iceForwardGrip;
        control.SidewaysWheelFriction.grip = iceSidewaysGrip;
        control.ForwardWheelFriction.drift = iceForwardDrift;
        control.SidewaysWheelFriction.drift = iceSidewaysDrift;
    }

    //When the tiretimer is finished - The power up is disabled.
    public void offTire()
    {
        hitByTire = false;
    }

    //Coroutines

    //After X seconds, it turns off the power up.
    IEnumerator turboTimer(float seconds)
    {
        // Every timer is started by its string name, which lets StopCoroutine with a string in
        // ActivatePowUp, iceHit and tireHit cancel it.
        yield return new WaitForSeconds(seconds);
        offTurbo();
    }

    IEnumerator ApisonadoraTimer(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        offApisonadora();
    }
    IEnumerator shieldTimer(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        offShield();
    }
    IEnumerator iceTimer()
    {
        Debug.Log("iceTimer");
        // A fixed 5 seconds, unlike the item timers, whose lengths come from the level tables.
        yield return new WaitForSeconds(5f);
        offIce();
    }
    IEnumerator tireTimer()
    {
        yield return new WaitForSeconds(1.5f);
        offTire();
    }

    //Funciones que seleccionan el nivel correcto de cada power up.

    public void nivelTurbo()
    {
        // Power goes from 1.18 at level 1 to 1.50 at level 14, and time from 3 to 5 seconds. A
        // level outside 1 to 14 leaves both fields at 0.
        switch (this.Nivel_Turbo)
        {
            case 1:
                this.turboMultiplicador_Power = 1.18f;
                this.turboMultiplicador_Time = 3f;
                break;
            case 2:
                this.turboMultiplicador_Power = 1.20f;
                this.turboMultiplicador_Time = 3f;
                break;
            case 3:
                this.turboMultiplicador_Power = 1.22f;
                this.turboMultiplicador_Time = 3.25f;
                break;
            case 4:
                this.turboMultiplicador_Power = 1.25f;
                this.turboMultiplicador_Time = 3.27f;
                break;
            case 5:
                this.turboMultiplicador_Power = 1.29f;
                this.turboMultiplicador_Time = 3.5f;
                break;
            case 6:
                this.turboMultiplicador_Power = 1.31f;
                this.turboMultiplicador_Time = 3.75f;
                break;
            case 7:
                this.turboMultiplicador_Power = 1.33f;
                this.turboMultiplicador_Time = 3.75f;
                break;
            case 8:
                this.turboMultiplicador_Power = 1.35f;
                this.turboMultiplicador_Time = 3.75f;
                break;
            case 9:
                this.turboMultiplicador_Power = 1.37f;
                this.turboMultiplicador_Time = 4f;
                break;
            case 10:
                this.turboMultiplicador_Power = 1.39f;
                this.turboMultiplicador_Time = 4f;
                break;
            case 11:
                this.turboMultiplicador_Power = 1.41f;
                this.turboMultiplicador_Time = 4.5f;
                break;
            case 12:
                this.turboMultiplicador_Power = 1.44f;
                this.turboMultiplicador_Time = 4.75f;
                break;
            case 13:
                this.turboMultiplicador_Power = 1.47f;
                this.turboMultiplicador_Time = 4.75f;
                break;
            case 14:
                this.turboMultiplicador_Power = 1.50f;
                this.turboMultiplicador_Time = 5f;
                break;
        }
    }//Fin: nivelTurbo()

    public void nivelSafety()
    {
        // Shield time grows 0.5 seconds per level: level n gives 7.5 + 0.5n, so level 6 gives
        // 10.5.
        switch (this.Nivel_Safety)
        {
            case 1:
                this.safetyMultiplicador_Time = 8f;
                break;
            case 2:
                this.safetyMultiplicador_Time = 8.5f;
                break;
            case 3:
                this.safetyMultiplicador_Time = 9f;
                break;
            case 4:
                this.safetyMultiplicador_Time = 9.5f;
                break;
            case 5:
                this.safetyMultiplicador_Time = 10f;
                break;
            case 6:
                this.safetyMultiplicador_Time = 10.5f;
                break;
            case 7:
                this.safetyMultiplicador_Time = 11f;
                break;
            case 8:
                this.safetyMultiplicador_Time = 11.5f;
                break;
            case 9:
                this.safetyMultiplicador_Time = 12f;
                break;
            case 10:
                this.safetyMultiplicador_Time = 12.5f;
                break;
            case 11:
                this.safetyMultiplicador_Time = 13f;
                break;
            case 12:
                this.safetyMultiplicador_Time = 13.5f;
                break;
            case 13:
                this.safetyMultiplicador_Time = 14f;
                break;
            case 14:
                this.safetyMultiplicador_Time = 14.5f;
                break;
        }
    }//Fin: nivelSafety()

    public void nivelAceite()
    {
        // Oil size and time sent to each oil object by Oil; levels 1 and 2 give the same pair, 1
        // and 15.
        switch (this.Nivel_Aceite)
        {
            case 1:
                this.aceiteMultiplicador_Size = 1;
                this.aceiteMultiplicador_Time = 15;
                break;
            case 2:
                this.aceiteMultiplicador_Size = 1;
                this.aceiteMultiplicador_Time = 15;
                break;
            case 3:
                this.aceiteMultiplicador_Size = 1;
                this.aceiteMultiplicador_Time = 19;
                break;
            case 4:
                this.aceiteMultiplicador_Size = 1.25f;
                this.aceiteMultiplicador_Time = 19;
                break;
            case 5:
                this.aceiteMultiplicador_Size = 1.25f;
                this.aceiteMultiplicador_Time = 23;
                break;
            case 6:
                this.aceiteMultiplicador_Size = 1.4f;
                this.aceiteMultiplicador_Time = 23;
                break;
            case 7:
                this.aceiteMultiplicador_Size = 1.55f;
                this.aceiteMultiplicador_Time = 23;
                break;
            case 8:
                this.aceiteMultiplicador_Size = 1.55f;
                this.aceiteMultiplicador_Time = 27;
                break;
            case 9:
                this.aceiteMultiplicador_Size = 1.7f;
                this.aceiteMultiplicador_Time = 27;
                break;
            case 10:
                this.aceiteMultiplicador_Size = 1.7f;
                this.aceiteMultiplicador_Time = 31;
                break;
            case 11:
                this.aceiteMultiplicador_Size = 1.85f;
                this.aceiteMultiplicador_Time = 31;
                break;
            case 12:
                this.aceiteMultiplicador_Size = 1.85f;
                this.aceiteMultiplicador_Time = 35;
                break;
            case 13:
                this.aceiteMultiplicador_Size = 1.85f;
                this.aceiteMultiplicador_Time = 39;
                break;
            case 14:
                this.aceiteMultiplicador_Size = 2f;
                this.aceiteMultiplicador_Time = 39;
                break;
        }
    }//Fin: nivelAceite()


    public void nivelHielo()
    {
        // The cube count rises by 1 every two levels: level n gives (n + 1) / 2 with integer
        // division, so level 9 gives 5 and level 14 gives 7.
        switch (this.Nivel_Hielo)
        {
            case 1:
                this.hieloMultiplicador_Number = 1;
                this.hieloMultiplicador_Size = 3;
                break;
            case 2:
                this.hieloMultiplicador_Number = 1;
                this.hieloMultiplicador_Size = 3.25f;
                break;
            case 3:
                this.hieloMultiplicador_Number = 2;
                this.hieloMultiplicador_Size = 3.25f;
                break;
            case 4:
                this.hieloMultiplicador_Number = 2;
                this.hieloMultiplicador_Size = 3.5f;
                break;
            case 5:
                this.hieloMultiplicador_Number = 3;
                this.hieloMultiplicador_Size = 3.5f;
                break;
            case 6:
                this.hieloMultiplicador_Number = 3;
                this.hieloMultiplicador_Size = 4f;
                break;
            case 7:
                this.hieloMultiplicador_Number = 4;
                this.hieloMultiplicador_Size = 4f;
                break;
            case 8:
                this.hieloMultiplicador_Number = 4;
                this.hieloMultiplicador_Size = 4.25f;
                break;
            case 9:
                this.hieloMultiplicador_Number = 5;
                this.hieloMultiplicador_Size = 4.25f;
                break;
            case 10:
                this.hieloMultiplicador_Number = 5;
                this.hieloMultiplicador_Size = 4.5f;
                break;
            case 11:
                this.hieloMultiplicador_Number = 6;
                this.hieloMultiplicador_Size = 4.5f;
                break;
            case 12:
                this.hieloMultiplicador_Number = 6;
                this.hieloMultiplicador_Size = 4.75f;
                break;
            case 13:
                this.hieloMultiplicador_Number = 7;
                this.hieloMultiplicador_Size = 4.75f;
                break;
            case 14:
                this.hieloMultiplicador_Number = 7;
                this.hieloMultiplicador_Size = 5f;
                break;
        }
    }//Fin: nivelHielo()


    public void NivelApisonadora()
    {
        // Time is 3.8 + 0.2n seconds for level n, 4 at level 1 and 6.6 at level 14. Power rises
        // from 1.08 to 1.25 in uneven steps.
        switch (this.Nivel_Apisonadora)
        {
            case 1:
                this.apisonadoraMultiplicador_Power = 1.08f;
                this.apisonadoraMultiplicador_Time = 4;
                break;
            case 2:
                this.apisonadoraMultiplicador_Power = 1.10f;
                this.apisonadoraMultiplicador_Time = 4.2f;
                break;
            case 3:
                this.apisonadoraMultiplicador_Power = 1.11f;
                this.apisonadoraMultiplicador_Time = 4.4f;
                break;
            case 4:
                this.apisonadoraMultiplicador_Power = 1.12f;
                this.apisonadoraMultiplicador_Time = 4.6f;
                break;
            case 5:
                this.apisonadoraMultiplicador_Power = 1.13f;
                this.apisonadoraMultiplicador_Time = 4.8f;
                break;
            case 6:
                this.apisonadoraMultiplicador_Power = 1.15f;
                this.apisonadoraMultiplicador_Time = 5f;
                break;
            case 7:
                this.apisonadoraMultiplicador_Power = 1.16f;
                this.apisonadoraMultiplicador_Time = 5.2f;
                break;
            case 8:
                this.apisonadoraMultiplicador_Power = 1.17f;
                this.apisonadoraMultiplicador_Time = 5.4f;
                break;
            case 9:
                this.apisonadoraMultiplicador_Power = 1.18f;
                this.apisonadoraMultiplicador_Time = 5.6f;
                break;
            case 10:
                this.apisonadoraMultiplicador_Power = 1.19f;
                this.apisonadoraMultiplicador_Time = 5.8f;
                break;
            case 11:
                this.apisonadoraMultiplicador_Power = 1.20f;
                this.apisonadoraMultiplicador_Time = 6f;
                break;
            case 12:
                this.apisonadoraMultiplicador_Power = 1.21f;
                this.apisonadoraMultiplicador_Time = 6.2f;
                break;
            case 13:
                this.apisonadoraMultiplicador_Power = 1.23f;
                this.apisonadoraMultiplicador_Time = 6.4f;
                break;
            case 14:
                this.apisonadoraMultiplicador_Power = 1.25f;
                this.apisonadoraMultiplicador_Time = 6.6f;
                break;
        }
    }//Fin: nivelApisonadora()

    public void NivelBoomerang()
    {
        // Lifetime is 0.5 + 0.5n seconds for level n. Speed stays 15 up to level 3, then adds 5
        // per level up to 70 at level 14. BooRot is 0 at level 1, so that boomerang gets vel_rot
        // 0.
        switch (this.Nivel_Boomerang)
        {
            case 1:
                this.BooVel = 15;
                this.BooRot = 0;
                this.BooTm = 1;
                break;
            case 2:
                this.BooVel = 15f;
                this.BooRot = 0.1f;
                this.BooTm = 1.5f;
                break;
            case 3:
                this.BooVel = 15;
                this.BooRot = 0.2f;
                this.BooTm = 2;
                break;
            case 4:
                this.BooVel = 20;
                this.BooRot = 0.4f;
                this.BooTm = 2.5f;
                break;
            case 5:
                this.BooVel = 25;
                this.BooRot = 0.6f;
                this.BooTm = 3;
                break;
            case 6:
                this.BooVel = 30;
                this.BooRot = 1;
                this.BooTm = 3.5f;
                break;
            case 7:
                this.BooVel = 35;
                this.BooRot = 2;
                this.BooTm = 4;
                break;
            case 8:
                this.BooVel = 40;
                this.BooRot = 3;
                this.BooTm = 4.5f;
                break;
            case 9:
                this.BooVel = 45;
                this.BooRot = 4;
                this.BooTm = 5;
                break;
            case 10:
                this.BooVel = 50;
                this.BooRot = 5;
                this.BooTm = 5.5f;
                break;
            case 11:
                this.BooVel = 55;
                this.BooRot = 6;
                this.BooTm = 6;
                break;
            case 12:
                this.BooVel = 60;
                this.BooRot = 7;
                this.BooTm = 6.5f;
                break;
            case 13:
                this.BooVel = 65;
                this.BooRot = 8;
                this.BooTm = 7;
                break;
            case 14:
                this.BooVel = 70;
                this.BooRot = 9;
                this.BooTm = 7.5f;
                break;
        }
    }//Fin: nivelBoomerang()

    public void nivelNeumatico()
    {
        // The level comes from Nivel_Rueda. The count is (n + 5) / 2 with integer division, so
        // level 7 gives 6. Size climbs from 0.8 to 1.2.
        switch (this.Nivel_Rueda)
        {
            case 1:
                this.neumaticoMultiplicador_Number = 3;
                this.neumaticoMultiplicador_Size = 0.8f;
                break;
            case 2:
                this.neumaticoMultiplicador_Number = 3;
                this.neumaticoMultiplicador_Size = 0.85f;
                break;
            case 3:
                this.neumaticoMultiplicador_Number = 4;
                this.neumaticoMultiplicador_Size = 0.9f;
                break;
            case 4:
                this.neumaticoMultiplicador_Number = 4;
                this.neumaticoMultiplicador_Size = 1f;
                break;
            case 5:
                this.neumaticoMultiplicador_Number = 5;
                this.neumaticoMultiplicador_Size = 1.02f;
                break;
            case 6:
                this.neumaticoMultiplicador_Number = 5;
                this.neumaticoMultiplicador_Size = 1.04f;
                break;
            case 7:
                this.neumaticoMultiplicador_Number = 6;
                this.neumaticoMultiplicador_Size = 1.06f;
                break;
            case 8:
                this.neumaticoMultiplicador_Number = 6;
                this.neumaticoMultiplicador_Size = 1.08f;
                break;
            case 9:
                this.neumaticoMultiplicador_Number = 7;
                this.neumaticoMultiplicador_Size = 1.1f;
                break;
            case 10:
                this.neumaticoMultiplicador_Number = 7;
                this.neumaticoMultiplicador_Size = 1.12f;
                break;
            case 11:
                this.neumaticoMultiplicador_Number = 8;
                this.neumaticoMultiplicador_Size = 1.14f;
                break;
            case 12:
                this.neumaticoMultiplicador_Number = 8;
                this.neumaticoMultiplicador_Size = 1.16f;
                break;
            case 13:
                this.neumaticoMultiplicador_Number = 9;
                this.neumaticoMultiplicador_Size = 1.18f;
                break;
            case 14:
                this.neumaticoMultiplicador_Number = 9;
                this.neumaticoMultiplicador_Size = 1.2f;
                break;
        }
    }//Fin: nivelneumatico()


}
