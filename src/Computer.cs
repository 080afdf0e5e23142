/*
 * Drives one computer on the line through a timed power-on self test and judges its build. Start
 * maps the child PartInterface ports, LEDs and power button by type or name. PowerOnSelfTest then
 * sets the POST state, and Update advances one POST step per postTransitionDelay, lighting the
 * four LEDs in a pattern for each step. A failed step calls PostError, which keeps the lights as
 * they are for timeShowErrorBeforePowerOff seconds before powering off. A passed POST runs
 * AssembledCorrectly against the expected fields and, if the build is right, moves the conveyor on
 * and credits the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class Computer : MonoBehaviour
{
    /// <summary>
    /// Template for the error popup. The COMPLETED step shows a clone of it with errorMessage as
    /// its text.
    /// </summary>
    public Message messageToDisplay;

    /// <summary>
    /// Expected sum of the size values of every installed graphics part.
    /// </summary>
    public int expectedVideo;
    private int installedVideo;
    private List<PartInterface> pcieSlots;

    /// <summary>
    /// Expected total of the memory part sizes. Clipboard shows this value divided by 1024.
    /// </summary>
    public int expectedRam;
    private int installedRAM;
    private PartInterface[] memoryPorts;

    /// <summary>
    /// Expected size value of the part in the CPU socket.
    /// </summary>
    public int expectedCPU;
    private int installedCPU;
    private PartInterface cpuSocket;
    private PartInterface cpuCooler;
    private bool bCPUHeatSinkInstalled = false;
    private PartInterface heatSink;

    public string serialNumber;

    private PartInterface powerSupply;
    private bool bPSUInstalled = false;

    /// <summary>
    /// Every PartInterface under this computer, filled in Start. AssembledCorrectly walks this
    /// array rather than the typed fields.
    /// </summary>
    public PartInterface[] availablePorts;
    /// <summary>
    /// Indexed by the digit in the names LED_0 to LED_3. A light with any other name is not stored.
    /// </summary>
    private TriStateLight[] LEDs;
    private PowerButton powerButton;

    public string errorMessage;
    /// <summary>
    /// Seconds that the ERROR state keeps the lights as they are before Update turns everything
    /// off.
    /// </summary>
    public float timeShowErrorBeforePowerOff = 3.0f;
    private float timeLastErrorFirstDisplayed;
    /// <summary>
    /// Seconds between POST steps.
    /// </summary>
    public float postTransitionDelay = 0.8f;

    private POSTState pState;
    private ComputerState cState;
    private float deltaPost = 0.0f;

    private AudioSource bootSound;
    private MessageManager msgMgr;

    // Use this for initialization
    void Start()
    {
        // Four slots indexed by the digit in Memory_Drop_N. MEM_TEST reads all four and pairs 0
        // with 2 and 1 with 3, so each one must be found here.
        memoryPorts = new PartInterface[4];
        pcieSlots = new List<PartInterface>();

        availablePorts = GetComponentsInChildren<PartInterface>();

        foreach (PartInterface port in availablePorts)
        {
            switch (port.type)
            {
                // Only one port is kept for each of the CPU, PSU and heat sink types. If there are
                // several, the last one in the array wins.
                case PCPartTypes.CPU:
                    cpuSocket = port;
                    break;
                case PCPartTypes.MEMORY:
                    if (port.name == "Memory_Drop_0")
                        memoryPorts[0] = port;
                    else if (port.name == "Memory_Drop_1")
                        memoryPorts[1] = port;
                    else if (port.name == "Memory_Drop_2")
                        memoryPorts[2] = port;
                    else if (port.name == "Memory_Drop_3")
                        memoryPorts[3] = port;
                    break;
                case PCPartTypes.GRAPHICS:
                    pcieSlots.Add(port);
                    break;
                case PCPartTypes.PSU:
                    powerSupply = port;
                    break;
                case PCPartTypes.HEAT_SINK:
                    heatSink = port;
                    break;
            }
        }

        // The button gets a back-reference to this computer. POST later lights the button's
        // TriStateLight.
        powerButton = GetComponentInChildren<PowerButton>();
        if (powerButton != null)
        {
            powerButton.thisComputer = this;
        }

        LEDs = new TriStateLight[4];

        foreach (TriStateLight light in GetComponentsInChildren<TriStateLight>())
        {
            switch (light.name)
            {
                case "LED_0":
                    LEDs[0] = light;
                    break;
                case "LED_1":
                    LEDs[1] = light;
                    break;
                case "LED_2":
                    LEDs[2] = light;
                    break;
                case "LED_3":
                    LEDs[3] = light;
                    break;
            }
        }

        msgMgr = FindObjectOfType<MessageManager>();
        
        // Uses the first TextMesh found among the children for the serial number.
        TextMesh serialNumberText = GetComponentInChildren<TextMesh>();
        serialNumberText.text = serialNumber;

        // The computer stays OFF until PowerOnSelfTest is called.
        cState = ComputerState.OFF;

        // Looks up the boot sound among the children of the AudioController singleton, so that
        // object must already exist. AudioController sets Instance in its Awake.
        foreach (AudioSource source in AudioController.Instance.GetComponentsInChildren<AudioSource>())
        {
            if (source.name == "ComputerBoot")
                bootSound = source;
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (cState)
        {
            case ComputerState.OFF:
                break;
            //During POST
            case ComputerState.POST:
                //Time between updates
                deltaPost += Time.deltaTime;
                // Each POST step waits until more than postTransitionDelay has built up. With the
                // default 0.8, the six steps from START to COMPLETED take just over 4.8 seconds.
                if (deltaPost > postTransitionDelay)
                {
                    deltaPost = 0.0f;

                    switch (pState)
                    {
                        //Starting POST
                        case POSTState.START:
                            // START clears the LEDs and lights the power button amber only when a
                            // PSU is present. A missing PSU is reported in the next step.
                            pState = POSTState.POWER_TEST;
                            LEDs[0].setLightOff();
                            LEDs[1].setLightOff();
                            LEDs[2].setLightOff();
                            LEDs[3].setLightOff();

                            if(powerSupply.IsPartInstalled()) {
                                powerButton.GetComponent<TriStateLight>().setLightAmber();
                                pState = POSTState.POWER_TEST;
                            }

                            break;
                        //1st Part of POST, Power
                        case POSTState.POWER_TEST:
                            // All amber marks the power step. After an error, the lights keep the
                            // pattern of the failing step until power-off, which shows where POST
                            // stopped.
                            LEDs[0].setLightAmber();
                            LEDs[1].setLightAmber();
                            LEDs[2].setLightAmber();
                            LEDs[3].setLightAmber();

                            //Test for power supply
                            if (powerSupply.IsPartInstalled())
                            {
                                // A PSU that is present but broken fails in the same way as a
                                // missing one.
                                if(powerSupply.installedPartIsBroken){
                                    PostError();
                                }
                                else
                                    pState = POSTState.CPU_TEST;
                            }
                            else
                            {
                                PostError();
                            }

                            break;
                        //2nd Part of POST, CPU
                        case POSTState.CPU_TEST:
                            // The pattern amber, amber, amber, green marks the CPU step.
                            LEDs[0].setLightAmber();
                            LEDs[1].setLightAmber();
                            LEDs[2].setLightAmber();
                            LEDs[3].setLightGreen();
                            //Test for CPU
                            if (!cpuSocket.IsPartInstalled()){
                                PostError();
                            }
                            else if(cpuSocket.installedPartIsBroken) {
                                PostError();
                            }
                            else
                            {
                                pState = POSTState.MEM_TEST;
                            }

                            break;
                        //3rd Part of POST, Primary RAM
                        case POSTState.MEM_TEST:
                            // The pattern amber, green, amber, green marks the memory step.
                            LEDs[0].setLightAmber();
                            LEDs[1].setLightGreen();
                            LEDs[2].setLightAmber();
                            LEDs[3].setLightGreen();
                            // Stays true until an installed, unbroken stick is seen, so a value of
                            // true at the end means there is no working memory. A broken stick
                            // errors even when others work.
                            bool memInstalled = true;
                            //Test for RAM
                            foreach (PartInterface slot in memoryPorts)
                            {
                                if (slot.IsPartInstalled())
                                {
                                    if (slot.installedPartIsBroken)
                                    {
                                        // PostError does not end this step, so the pState change
                                        // below can still run. POST no longer advances, because
                                        // cState is now ERROR, and PowerOnSelfTest resets pState.
                                        PostError();
                                    }
                                    else
                                        memInstalled = false;
                                }
                            }
                            if (!memoryPorts[0].IsPartInstalled()){
                                PostError();
                            }
                            // Sticks in slots 0 and 2 must have the same size when both are
                            // filled, and likewise slots 1 and 3. For example, 4096 in slot 0 with
                            // 2048 in slot 2 errors.
                            if (memoryPorts[0].IsPartInstalled() && memoryPorts[2].IsPartInstalled() && memoryPorts[0].installedGOPart.GetComponent<PCPart>().size
                                    != memoryPorts[2].installedGOPart.GetComponent<PCPart>().size)
                            {
                                PostError();
                            }
                            if(memoryPorts[1].IsPartInstalled() && memoryPorts[3].IsPartInstalled() && memoryPorts[1].installedGOPart.GetComponent<PCPart>().size
                                    != memoryPorts[3].installedGOPart.GetComponent<PCPart>().size)
                            {
                                PostError();
                            }
                            
                            if (memInstalled)
                            {
                                PostError();
                            }
                            else
                                pState = POSTState.VIDEO_TEST;

                            break;
                        //Final Part of POST, Video
                        case POSTState.VIDEO_TEST:
                            // The pattern green, green, green, amber marks the video step.
                            LEDs[0].setLightGreen();
                            LEDs[1].setLightGreen();
                            LEDs[2].setLightGreen();
                            LEDs[3].setLightAmber();
                            //Test for Graphics
                            bool videoInstalled = true;
                            // At least one filled PCIe slot is needed, and any broken card errors.
                            foreach (PartInterface slot in pcieSlots)
                            {
                                if (slot.IsPartInstalled())
                                {
                                    videoInstalled = false;
                                    if (slot.installedPartIsBroken)
                                    {
                                        PostError();
                                    }
                                }
                            }
                            if (videoInstalled){
                                PostError();
                            }
                            else
                                pState = POSTState.COMPLETED;

                            break;
                        //POST Sucessful!
                        case POSTState.COMPLETED:
                            LEDs[0].setLightGreen();
                            LEDs[1].setLightGreen();
                            LEDs[2].setLightGreen();
                            LEDs[3].setLightGreen();

                            powerButton.GetComponent<TriStateLight>().setLightGreen();

                            // cState becomes ON before the build check, so a correct build stays
                            // on. A wrong build is moved to ERROR by PostError below.
                            cState = ComputerState.ON;
                            pState = POSTState.COMPLETED;
                            if (AssembledCorrectly())
                            {
                                // Conveyor.Forward only starts a move when the conveyor is
                                // stopped.
                                FindObjectOfType<Conveyor>().Forward();
                                FindObjectOfType<PlayerHand>().CompleteComputer(true);
                            }                                
                            else
                            {
                                // Instantiate clones the template, so SetText on the clone leaves
                                // messageToDisplay as it was.
                                Message tempMsg = (Message)Instantiate(messageToDisplay);
                                tempMsg.SetText(errorMessage);
                                msgMgr.ShowMesageNow(tempMsg);
                                PostError();
                            }
                            break;
                    }
                }
                break;
            //After POST
            case ComputerState.ON:
                break;
            //POST Failed
            case ComputerState.ERROR:
                // Timed from the last PostError call. With the default of 3 seconds, a failure at
                // time 10 powers off at 13 or later.
                if (Time.time >= (timeLastErrorFirstDisplayed + timeShowErrorBeforePowerOff))
                {
                    cState = ComputerState.OFF;
                    LEDs[0].setLightOff();
                    LEDs[1].setLightOff();
                    LEDs[2].setLightOff();
                    LEDs[3].setLightOff();
                    powerButton.GetComponent<TriStateLight>().setLightOff();
                    // Stops the spin that PowerOnSelfTest started.
                    heatSink.UnspinHeatSink();
                }
                break;
        }
    }

    /// <summary>
    /// Evaluate the current build of the computer to make sure it is correct
    /// </summary>
    /// <returns>true if the computer is built correctly</returns>
    public bool AssembledCorrectly()
    {
        // The totals are reset on each call, so repeated checks do not add up.
        installedRAM = 0;
        installedVideo = 0;
        installedCPU = 0;
        bPSUInstalled = false;
        bCPUHeatSinkInstalled = false;

        foreach (PartInterface port in availablePorts)
        {
            if (port.IsPartInstalled())
            {
                if (port.type == PCPartTypes.MEMORY)
                {
                    // RAM and video sizes add up across ports, so two sticks of 4096 give 8192.
                    // The CPU size is assigned, not added.
                    installedRAM += port.installedGOPart.GetComponent<PCPart>().size;
                }
                else if (port.type == PCPartTypes.GRAPHICS)
                {
                    installedVideo += port.installedGOPart.GetComponent<PCPart>().size;
                }
                else if (port.type == PCPartTypes.CPU)
                {
                    installedCPU = port.installedGOPart.GetComponent<PCPart>().size;
                }
                else if (port.type == PCPartTypes.PSU)
                {
                    bPSUInstalled = true;
                }
                else if (port.type == PCPartTypes.HEAT_SINK)
                {
                    bCPUHeatSinkInstalled = true;
                }
            }
        }

        print("Installed RAM = " + installedRAM + ".  Expected: " + expectedRam);
        // The checks run in a fixed order, and the first failure sets errorMessage and returns, so
        // only one problem is reported per call.
        if (installedRAM != expectedRam)
        {
            errorMessage = "Installed RAM does not match expected amount.";
            print("Installed RAM = " + installedRAM + ".  Expected: " + expectedRam);
            return false;
        }

        if (installedVideo != expectedVideo)
        {
            errorMessage = "Incorrect Video";
            print("Incorrect Video");
            return false;
        }

        if (installedCPU != expectedCPU)
        {
            errorMessage = "Incorrect CPU";
            print("Incorrect CPU");
            return false;
        }

        if (!bCPUHeatSinkInstalled)
        {
            errorMessage = "No HeatSink Installed";
            print("No HeatSink Installed");
            return false;
        }

        if (!bPSUInstalled)
        {
            errorMessage = "No CPU Installed";
            print("No CPU Installed");
            return false;
        }

        // These slot rules repeat the MEM_TEST ones, so a build can also be judged without running
        // POST, as CurrentComputerDetector.ScoreComputer does.
        if (!memoryPorts[0].IsPartInstalled())
        {
            errorMessage = "No RAM in slot 0";
            print("No RAM in slot 0");
            return false;
        }

        if (memoryPorts[0].IsPartInstalled() && memoryPorts[2].IsPartInstalled() && memoryPorts[0].installedGOPart.GetComponent<PCPart>().size
                != memoryPorts[2].installedGOPart.GetComponent<PCPart>().size)
        {
            errorMessage = "Slots 0 and 2 are different";
            print("Slots 0 and 2 are different");
            return false;
        }

        if (memoryPorts[1].IsPartInstalled() && memoryPorts[3].IsPartInstalled() && memoryPorts[1].installedGOPart.GetComponent<PCPart>().size
                != memoryPorts[3].installedGOPart.GetComponent<PCPart>().size)
        {
            errorMessage = "Slots 1 and 3 are different";
            print("Slots 1 and 3 are different");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Begin the Power On Self Test of the computer
    /// </summary>
    public void PowerOnSelfTest()
    {
        // Resets both states, so each call restarts POST from START, also after an error.
        cState = ComputerState.POST;
        pState = POSTState.START;
        // The heat sink spins until the ERROR state turns the computer off.
        heatSink.SpinHeatSink();
        bootSound.Play();
    }

    /// <summary>
    /// Stop POST because of an error, and trigger Error State 
    /// </summary>
    public void PostError()
    {
        // Only records the time and switches the state. The caller's step keeps running to its
        // end.
        timeLastErrorFirstDisplayed = Time.time;
        cState = ComputerState.ERROR;
    }

}
