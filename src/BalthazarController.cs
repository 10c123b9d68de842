/*
 * Runs the player dog once per physics step. FixedUpdate first reads input, either for free
 * movement or for hanging on a Hangable. It then runs ground detection, the jump cooldown, death
 * and respawn on falling, smarts regeneration and the smarts-driven particle and scared
 * animations, in that order. Horizontal velocity is rebuilt from input every step, and forces
 * gathered through applyExternalForce are added once and then cleared. Jumps depend on grounded
 * (with a short grace period), on the delayCounter cooldown loaded at landing and on jumpMidAir.
 * At a checkpoint the jump key makes the dog pee instead of jump.
 */
using DogCommon;
using UnityEngine;


public class BalthazarController : Mob
{
    /// <summary>
    /// Written directly into the vertical velocity rather than applied as a force. Jump runs after
    /// capSpeed in the same step, so it is only limited to speedCapY on the next step.
    /// </summary>
    public float jumpForce = 300;
    /// <summary>
    /// Seconds of cooldown that CheckForGround loads into delayCounter at each landing. Jump does
    /// nothing until ProcessJumpDelay counts it down to zero or below.
    /// </summary>
    public float jumpDelay = 1f;
    public float moveForce = 10;
    public float maxSpeedX = 5;
    public float maxSpeedY = 10;
    public float speedCapY = 10;  //For external forces, e.g wind
    public float speedCapX = 10;
    /// <summary>
    /// Summed by applyExternalForce and substractExternalForce, then added to velocity once in
    /// ProcessMovementKeys and reset to zero, so sources must reapply it every step.
    /// </summary>
    public Vector2 externalForces = new Vector2(0, 0);
    public GameObject checkpoint;
    public GameLoop gl;

    /// <summary>
    /// Stays true for up to jumpMercy seconds after the ground cast stops hitting, so a jump
    /// pressed just after walking off an edge still works.
    /// </summary>
    public bool grounded;
    private float moveDir;

    public Rigidbody2D r;
    float lastSmarts;
    public AudioSource audioSource;


    public float smartsRegenRate = 0.001f;
    public float maxSmarts = 10f;

    public AudioClip JumpSound;
    public AudioClip ScaredSound;
    public AudioClip DeathSound;
    public AudioClip LandingSound;

    /// <summary>
    /// Kept between 0 and maxSmarts. RegenerateSmarts adds smartsRegenRate per fixed step, not per
    /// second; at Unity's default 0.02 s step, 0.001 per step is 0.05 per second, so 0 to 10 takes
    /// about 200 s.
    /// </summary>
    public float smarts;
    public float delayCounter;

    Collider2D currentPlatform;
    Collider2D lastPlatform;

    public bool atCheckpoint;
    float jumpMercy = 0.2f;
    public bool isSlippery;
    bool scaredSoundPlayed;

    /// <summary>
    /// Grace time left before grounded turns false; it is reset to jumpMercy on every ground hit.
    /// </summary>
    float groundedDelay;

    public bool jumpMidAir; //If the player jumps while hanging, he will use it in the air.

    public bool hanging;
    public Hangable hangedOnObject;

    void Start()
    {
        gl = GameObject.Find("GameLoop").GetComponent<GameLoop>();
        a = GetComponent<Animator>();
        r = GetComponent<Rigidbody2D>();
        smarts = 10;
        // Matching lastSmarts to smarts makes the first displaySmartsChangeAnimation see no
        // change, so no particle burst plays at spawn.
        lastSmarts = smarts;
        disableEmotionParticleSystems();
        disableMoveParticleSystems();
        groundedDelay = jumpMercy;
        loadSounds();
        this.applyEffect(new FreezeEffect(1));
        this.applyEffect(new AppearEffect(1));
    }

    void loadSounds()
    {
        audioSource = GameObject.Find("BalthazarAudio").GetComponent<AudioSource>();
        ScaredSound = Resources.Load<AudioClip>("Sounds/Scare");
        JumpSound = Resources.Load<AudioClip>("Sounds/Jump");
        DeathSound = Resources.Load<AudioClip>("Sounds/Death");
        LandingSound = Resources.Load<AudioClip>("Sounds/Landing");
    }

    void disableMoveParticleSystems()
    {
        GameObject.Find("MoveParticles").GetComponent<ParticleSystem>().Stop();
        GameObject.Find("JumpParticles").GetComponent<ParticleSystem>().Stop();
    }

    /// <summary>
    /// Order matters: movement and jump input use the grounded value from the previous step's
    /// CheckForGround, which runs after them.
    /// </summary>
    void FixedUpdate()
    {
        if(!hanging)
        {
            ProcessMovementKeys();
        }
        else
        {
            ProcessHangingMovementKeys();
        }
        CheckForGround();
        ProcessJumpDelay();
        FallOffScreen();
        RegenerateSmarts();
        displaySmartsChangeAnimation();
        displayScaredAnimation();
    }

    /// <summary>
    /// The stronger axis wins. With horizontal 0.3 and vertical -0.8, moveDir becomes 0 and a jump
    /// calls jumpOffVertically(-0.8). A horizontal jump-off only fires when vertical input is
    /// exactly zero, so horizontal 0.8 with vertical 0.2 triggers neither.
    /// </summary>
    void ProcessHangingMovementKeys()
    {
        moveDir = Input.GetAxis("Horizontal");
        float verticalDir = Input.GetAxis("Vertical");
        if(Mathf.Abs(verticalDir) > Mathf.Abs(moveDir))
        {
            moveDir = 0;
        }

        bool jump = false;
        if (Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.Joystick1Button0))
        {
            jump = true;        
        }


        if( moveDir == 0)
        {
            if(jump && verticalDir != 0)
            {
                hangedOnObject.jumpOffVertically(verticalDir);
            }
        }
        if (moveDir != 0)
        {
            if (jump && verticalDir == 0)
            {
                hangedOnObject.jumpOffHorizontally(moveDir);
            }
        }

    }

    /// <summary>
    /// The scared sound plays once per drop to 0.1 or below; scaredSoundPlayed re-arms only after
    /// smarts rise above 0.1.
    /// </summary>
    void displayScaredAnimation()
    {
        if(smarts <= 0.1f)
        {
            if (!scaredSoundPlayed)
            {
                audioSource.clip = ScaredSound;
                audioSource.Play();
                scaredSoundPlayed = true;
            }

            a.SetBool("Scared",true);
        }
        else
        {
            a.SetBool("Scared",false);
            scaredSoundPlayed = false;
        }
    }

    /// <summary>
    /// Smarts can overshoot the cap by one increment for one step: 9.9995 + 0.001 = 10.0005, and
    /// the next call clamps it to 10.
    /// </summary>
    void RegenerateSmarts()
    {
        if(smarts < maxSmarts)
        {
            smarts += smartsRegenRate;
        }
        else
        {
            smarts = maxSmarts;
        }
    }

    void ProcessJumpDelay()
    {
        if(delayCounter >0)
        {
            delayCounter -= Time.fixedDeltaTime;
        }
    }

    /// <summary>
    /// Casts a 0.45 by 0.3 box, offset 0.21 below the pivot, 0.05 downward against the Ground and
    /// FallingPlatforms layers. A hit counts only while not rising, so passing upward through a
    /// platform does not ground the dog.
    /// </summary>
    void CheckForGround()
    {
        Vector2 boxSize = new Vector2(0.45f, 0.3f);
        Vector2 boxPos = (Vector2)transform.position + new Vector2(0.01f, -0.21f);

        int layerMask = (1 << LayerMask.NameToLayer("Ground")) | (1 << LayerMask.NameToLayer("FallingPlatforms"));
        RaycastHit2D hit = Physics2D.BoxCast(boxPos, boxSize, 0, new Vector2(0, -1), 0.05f, layerMask);
        if (hit.collider != null && r.velocity.y <= 0)
        {
            currentPlatform = hit.collider;
            if (!grounded)
            {
                // The cooldown starts only on the step of landing, not on every grounded step, so
                // standing still does not keep postponing the next jump.
                delayCounter = jumpDelay;
            }

            a.SetBool("Jumping", false);

            if (hit.collider.gameObject.tag == "Slippery")
            {
                isSlippery = true;
            }
            else
            {
                isSlippery = false;
            }


            // Each hit refills the grace timer, so the countdown below only runs while airborne.
            groundedDelay = jumpMercy;
            grounded = true;
        }
        else
        {
            isSlippery = false;
            if (grounded)
            {
                // With jumpMercy 0.2 and a 0.02 s step, grounded stays true for about ten steps
                // after leaving the ground.
                groundedDelay -= Time.fixedDeltaTime;
                if (groundedDelay < 0)
                {
                    grounded = false;
                    groundedDelay = jumpMercy;
                }

            }
            else
            {
                grounded = false;
            }

        }

        // A longer 1.7 cast against Ground only clears the Jumping animation while falling near
        // the ground, so the landing pose starts before contact.
        hit = Physics2D.BoxCast(boxPos, boxSize, 0, new Vector2(0, -1), 1.7f, 1 << LayerMask.NameToLayer("Ground"));
        if (hit.collider != null)
        {
            if (r.velocity.y < 0)
            {
                a.SetBool("Jumping", false);
            }
        }
    }

    public void applyExternalForce(Vector2 f)
    {
        this.externalForces += f;
    }

    public void substractExternalForce(Vector2 f)
    {
        this.externalForces -= f;
    }

    void Update()
    {

    }


    /// <summary>
    /// A positive change means smarts dropped, which shows the scare particles; a negative change
    /// means they rose, which shows the excitement particles. Emission is the change over maxSmarts
    /// times 5000, so a drop of 0.1 gives 0.1 / 10 * 5000 = 50. Because regeneration changes smarts
    /// every step below the cap, the change is exactly zero only when nothing moved, as at full
    /// smarts.
    /// </summary>
    void displaySmartsChangeAnimation()
    {
        float smartsChange = lastSmarts - smarts;
        float smartsChangeRate = smartsChange / maxSmarts;
        if (smartsChange>0)
        {
            enableScareParticleSystem(smartsChangeRate);
        }
        if (smartsChange< 0)
        {
            enableExcitementParticleSystem(smartsChangeRate);
        }
        if(smartsChange == 0)
        {
            disableEmotionParticleSystems();
        }

        lastSmarts = smarts;
    }
    /// <summary>
    /// Stops the opposite system first, so at most one emotion effect plays at a time.
    /// </summary>
    void enableScareParticleSystem(float smartsChangeRate)
    {
        if (GameObject.Find("ExcitementParticles").GetComponent<ParticleSystem>().isPlaying)
        {
            GameObject.Find("ExcitementParticles").GetComponent<ParticleSystem>().Stop();
        }
        if (!GameObject.Find("ScareParticles").GetComponent<ParticleSystem>().isPlaying)
        {
            GameObject.Find("ScareParticles").GetComponent<ParticleSystem>().Play();
        }

        var emissionmodule = GameObject.Find("ScareParticles").GetComponent<ParticleSystem>().emission;
        emissionmodule.rate = new ParticleSystem.MinMaxCurve(smartsChangeRate * 5000);

    }

    void enableExcitementParticleSystem(float smartsChangeRate)
    {
        if (GameObject.Find("ScareParticles").GetComponent<ParticleSystem>().isPlaying)
        {
            GameObject.Find("ScareParticles").GetComponent<ParticleSystem>().Stop();
        }
        if (!GameObject.Find("ExcitementParticles").GetComponent<ParticleSystem>().isPlaying)
        {
            GameObject.Find("ExcitementParticles").GetComponent<ParticleSystem>().Play();
        }
        var emissionmodule = GameObject.Find("ExcitementParticles").GetComponent<ParticleSystem>().emission;
        emissionmodule.rate = new ParticleSystem.MinMaxCurve(smartsChangeRate * 5000);

    }

    void disableEmotionParticleSystems()
    {
        GameObject.Find("ScareParticles").GetComponent<ParticleSystem>().Stop();
        GameObject.Find("ExcitementParticles").GetComponent<ParticleSystem>().Stop();
    }

    /// <summary>
    /// While frozen, input is ignored, but speed capping, animation, facing and the external-force
    /// reset still run, so forces applied during a freeze are discarded.
    /// </summary>
    void ProcessMovementKeys()
    {
        //Horizontal movement and animation      
        moveDir = Input.GetAxis("Horizontal");

        if (!frozen)
        {
            if (isSlippery)
            {
                moveOnSlipperyFloor();
            }
            else
            {
                moveOnNormalFloor();
            }
            r.velocity += externalForces;
        }

        r.velocity = capSpeed(r.velocity);
        setWalkingAnimParameters();
        setSpriteDirection();

        resetExternalForces();


        //Balthazar smells Checkpoint to fix smarts
        processJumpKeys();
    }

    /// <summary>
    /// Priority while the jump key is held: peeing at a checkpoint, then dropping through a one-way
    /// platform when vertical input is below -0.5, then jumping if grounded or jumpMidAir. Holding
    /// the key repeats the jump after each landing once jumpDelay has passed.
    /// </summary>
    void processJumpKeys()
    {
        //Top Down Jump


        if ((Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.Joystick1Button0)) && !frozen)
        {

            if (!atCheckpoint)
            {
                if(Input.GetAxis("Vertical") < -0.5f)
                {
                    FallOff();
                }
                else if (grounded || jumpMidAir)
                {

                    if (!frozen)
                    {
                        Jump();
                    }
                }
            }
            else
            {

                // Peeing happens only on a hydrant not yet used as a checkpoint; it zeroes both
                // velocity axes and freezes the dog for 1.5.
                if (!frozen && !(checkpoint.GetComponent<Hydrant>().checkPoint))
                {
                    checkpoint.GetComponent<Hydrant>().peeOnCheckPoint();
                    r.velocity = new Vector2(0, 0);
                    applyEffect(new FreezeEffect(1.5f));
                    a.SetTrigger("Peeing");
                }
            }


        }


    }

    void resetExternalForces()
    {
        externalForces = new Vector2(0, 0);
    }

    /// <summary>
    /// On normal floor the dog faces its input. Otherwise it faces its velocity, so on ice it can
    /// look the way it slides. A zero sign leaves facing unchanged.
    /// </summary>
    void setSpriteDirection()
    {
        //Determin direction
        if (moveDir != 0 && !frozen & !isSlippery)
        {
            Flip(System.Math.Sign(moveDir));
        }
        else
        {
            Flip(System.Math.Sign(r.velocity.x));
        }
    }

    void setWalkingAnimParameters()
    {
        if (isSlippery)
        {
            a.SetBool("IsSlipping", true);
            a.SetFloat("WalkingSpeed", Mathf.Abs(r.velocity.x));
            return;
        }
        else
        {
            a.SetBool("IsSlipping", false);
            a.SetFloat("WalkingSpeed", Mathf.Abs(r.velocity.x));
            return;
        }

    }

    /// <summary>
    /// Sets velocity x to moveDir times maxSpeedX, so 0.5 input with maxSpeedX 5 gives 2.5. If the
    /// dog already moves faster than maxSpeedX, for example from external forces, it is clamped to
    /// that speed in its own direction. Zero input stops it at once.
    /// </summary>
    void moveOnNormalFloor()
    {


        if (Mathf.Abs(r.velocity.x) > maxSpeedX)
        {
            r.velocity = new Vector2(Mathf.Sign(r.velocity.x) * maxSpeedX, r.velocity.y);
        }
        else
        {
            r.velocity = new Vector2(moveDir * maxSpeedX, r.velocity.y);
        }
        if (moveDir == 0)
        {
            r.velocity = new Vector2(0, r.velocity.y);
        }
    }

    /// <summary>
    /// Adds moveDir * maxSpeedX / 10 each step (0.5 at full input with maxSpeedX 5) and keeps
    /// momentum when there is no input. Speed can exceed maxSpeedX by one increment until the next
    /// step clamps it.
    /// </summary>
    void moveOnSlipperyFloor()
    {
        if (Mathf.Abs(r.velocity.x) > maxSpeedX)
        {
            r.velocity = new Vector2(Mathf.Sign(r.velocity.x) * maxSpeedX, r.velocity.y);
        }
        else
        {
            r.velocity += new Vector2(moveDir * maxSpeedX / 10, 0);

        }


    }




    // Speed Cap to prevent unintentional teleportations
    Vector2 capSpeed(Vector2 v)
    {
        // Clamps each axis on its own and keeps its sign: (12, -3) with both caps at 10 becomes
        // (10, -3).
        Vector2 result = v;

        if (System.Math.Abs(v.x) > speedCapX)
        {
            result.x = speedCapX * Mathf.Sign(v.x);
        }
        if (System.Math.Abs(v.y) > speedCapY)
        {
            result.y = speedCapY * Mathf.Sign(v.y);
        }

        return result;
    }


    // Flips horizontal with flipX variable 
    void Flip(float moveDir)
    {
        // Zero keeps the current facing. PeeCollider and ParticleEmitters are mirrored through x
        // scale so they stay on the side the sprite faces.
        if (moveDir == 0)
            return;

        if (moveDir > 0)
        {
            GameObject.Find("PeeCollider").transform.localScale = new Vector3(1, 1, 1);
            GameObject.Find("ParticleEmitters").transform.localScale = new Vector3(1, 1, 1);
            GetComponent<SpriteRenderer>().flipX = false;
        }
        else
        {
            GameObject.Find("ParticleEmitters").transform.localScale = new Vector3(-1, 1, 1);
            GameObject.Find("PeeCollider").transform.localScale = new Vector3(-1, 1, 1);
            GetComponent<SpriteRenderer>().flipX = true;
        }
    }

    /// <summary>
    /// Dropping works only on a one-way effector platform. Its collider becomes a trigger so the
    /// dog falls through, and OnTriggerExit2D makes it solid again once the dog leaves.
    /// </summary>
    void FallOff()
    {
        if (grounded && currentPlatform.usedByEffector && currentPlatform.gameObject.GetComponent<PlatformEffector2D>().useOneWay)
        {
            currentPlatform.isTrigger = true;
            lastPlatform = currentPlatform;
            grounded = false;
        }
    }


    /// <summary>
    /// A mid-air jump replaces the vertical velocity, cancelling any fall speed. A grounded jump
    /// adds jumpForce to the current vertical velocity. jumpMidAir is cleared even when the
    /// cooldown blocks the jump.
    /// </summary>
    public void Jump()
    {
        if (delayCounter <= 0)
        {
            audioSource.clip = JumpSound;
            audioSource.Play();

            a.SetBool("Jumping", true);
            grounded = false;
            if (jumpMidAir)
            {
                r.velocity =new Vector2(r.velocity.x, jumpForce);
            }
            else
            {
                r.velocity = new Vector2(r.velocity.x, r.velocity.y+jumpForce);
            }

        }
        jumpMidAir = false;
    }


    /// <summary>
    /// Falling below y 0 counts as death. The dog respawns at gl.lastCheckPoint if set, otherwise
    /// at gl.respawnlocation, with smarts refilled to 10.
    /// </summary>
    public void FallOffScreen()
    {
        // Death from Falling
        if (transform.position.y < 0)
        {

            audioSource.clip = DeathSound;
            audioSource.Play();

            if (gl.lastCheckPoint==null)
            {
                transform.position = gl.respawnlocation;
            }
            else
            {
                transform.position = gl.lastCheckPoint.transform.position;
            }


            smarts = 10;
            a.SetBool("Jumping", false);
            // place camera at player position so it doesn't move across to him
            GameObject.Find("MainCamera").transform.position = transform.position + new Vector3(0, 0, -10);
        }

    }

    public void OnTriggerStay2D(Collider2D collision)
    {

    }

    /// <summary>
    /// Restores Ground colliders that FallOff turned into triggers, once the dog has passed through
    /// them.
    /// </summary>
    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            collision.isTrigger = false;
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {

    }

    public void OnCollisionStay2D(Collision2D collision)
    {


    }

    public void OnCollisionExit2D(Collision2D collision)
    {

    }

    public void OnCollisionEnter2D(Collision2D collision)
    {




    }

}
