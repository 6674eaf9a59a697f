/*
 * Runs the eye boss fight. A coroutine patrols the boss between the two spawners and its start
 * point, outside flags show or hide its orb and start the patrol, and the loaded dialog path
 * drives the cinematic start and end. On death, the boss clears tagged enemies, cues the ending
 * music and moves to cinematicPosition. It then plays the defeat dialog and, once that ends, drops
 * the eye. A player death resets position and patrol.
 */
using UnityEngine;
using System.Collections;

public class EnemyFemaleEyeBoss : MonoBehaviour
{
    public bool showEye = false;
    public bool attack = false;
    public bool surrender = false;
    public bool die = false;

    GameObject guiDialogHandler;
    bool activate;
    bool startEndConversation;
    bool endDialog;
    /// <summary>
    /// The patrol order is LEFTSPAWNER, INIT, RIGHTSPAWNER, INIT, and then it repeats, with isRight
    /// choosing the spawner that follows INIT.
    /// </summary>
    enum MoveState { LEFTSPAWNER, INIT, RIGHTSPAWNER };
    MoveState moveState;
    GameObject enemyMinionSpawnerLeft;
    GameObject enemyMinionSpawnerRight;
    public float moveSpeed = 1;
    GameObject player;
    GameObject orb;
    EnemyGhost enemyGhost;
    bool isOpen = false;
    //Spawn position
    Vector3 initPosition;
    public Vector3 cinematicPosition = Vector3.zero;
    public float goCinematicPosTime = 1.0f;

    bool isRight = true;
    /// <summary>
    /// eyeState mirrors whether the orb is shown, so HideEye and ShowEye run only on a change.
    /// </summary>
    bool eyeState = true;

    #region Getter And Setter

    public bool Activate
    {
        get
        {
            return activate;
        }
        set
        {
            activate = value;
            // Setting either true or false starts Move, which never reads the value.
            StartCoroutine("Move");
        }
    }

    public bool EndDialog
    {
        get
        {
            return endDialog;
        }
    }

    #endregion

    // Use this for initialization
    void Start()
    {
        guiDialogHandler = GameObject.Find("GuiDialogHandler");
        orb = transform.FindChild("EnemyOrb").gameObject;
        enemyGhost = GetComponent<EnemyGhost>();
        initPosition = transform.position;
        enemyMinionSpawnerLeft = GameObject.Find("EnemyMinionSpawnerLeft");
        enemyMinionSpawnerRight = GameObject.Find("EnemyMinionSpawnerRight");
        player = GameObject.Find("Player");
    }

    IEnumerator defeatedConversation()
    {
        GameObject TriggerDialog_secondDialog = GameObject.Find("TriggerDialog_secondDialog");
        
        if (TriggerDialog_secondDialog != null && TriggerDialog_secondDialog.GetComponent<TriggerDialog>() != null)
        { 
            TriggerDialog_secondDialog.GetComponent<TriggerDialog>().ActivateDialog("Data/Level4_2.xml");
        }

        // This is set before the wait so Update starts the coroutine only once.
        startEndConversation = true;
        yield return new WaitForSeconds(1);
    }

    private void dropEye_openDoor()
    {
        // isOpen makes the eye drop happen once, even though Update keeps calling this while the
        // dialog stays ended.
        if (!isOpen)
        {
            GameObject dying_place = GameObject.Find("DyingPlace");
            if (dying_place)
            {
                dying_place.GetComponent<DropEye>().dropEye();
            }
            // Update consumes die on the next frame, dropping V_eye and clearing isBoss.
            die = true;
            isOpen = true;
        }
    }

    private void dropLeftEye()
    { 
        GameObject LeftEye = GameObject.Find("V_eye");
        if (LeftEye)
        {
            LeftEye.transform.position = this.transform.position;
            LeftEye.rigidbody.useGravity = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //surrender
        if (!surrender)
        {
            // This block runs once, because surrender blocks every later frame after death is
            // first seen.
            if (GetComponent<EnemyGhost>() != null)
            {
                if (GetComponent<EnemyGhost>().isDead)
                {
                    GameObject[] enemyList = GameObject.FindGameObjectsWithTag("Enemy");

                    foreach (GameObject enemy in enemyList)
                    {
                        if (enemy != null && enemy.GetComponent<EnemyGhost>() != null)
                        {
                            enemy.GetComponent<EnemyGhost>().DestroySelf();
                        }
                    }

                    //playEnd sndBgm
                    surrender = true;
                    GameObject bgmHandler = GameObject.Find("BgmHandler");
                    if (bgmHandler != null && bgmHandler.GetComponent<BgmHandler>() != null)
                        bgmHandler.GetComponent<BgmHandler>().playEndOnCue = true;
                    
                    //Surrender
                    StopCoroutine("Move");
                    // Move is stopped first so the patrol no longer steers the boss while iTween
                    // moves it.
                    iTween.MoveTo(this.gameObject, cinematicPosition, goCinematicPosTime);
                }
            }
        }

        if (die)
        {
            die = false;
            dropLeftEye();
            if (GetComponent<EnemyGhost>() != null)
            {
                // With isBoss cleared, EnemyAnimationScript can play this object's Death
                // animation.
                GetComponent<EnemyGhost>().isBoss = false;
            }
        }

        if (!showEye)
        {
            if(eyeState)
                HideEye();
        }
        else if (showEye && !eyeState)
        {
            ShowEye();
        }

        // attack is a one-frame request from outside and is cleared after the patrol starts.
        if (attack)
        {
            Activate = true;
            attack = false;
        }

        // This repeats every frame while the player stays dead, holding the boss at its start
        // point with the patrol reset to LEFTSPAWNER.
        if(player.GetComponent<PlayerProperties>().Dead)
        {
            StopCoroutine("Move");
            moveState = MoveState.LEFTSPAWNER;
            transform.position = initPosition;
            rigidbody.velocity = Vector3.zero;
            isRight = true;
        }

        // While the intro dialog is loaded, the eye is forced visible. When that dialog ends, the
        // patrol starts once and the player leaves cinematic mode.
        if (guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "Data/Level4_1.xml")
        {
			//For cinematics
            if (!showEye)
            {
                ShowEye();
                showEye = true;
            }
			
			//For cinematics
            if (guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded && !endDialog)
            {
                Activate = true;
                endDialog = true;
                player.GetComponent<PlayerProperties>().CinematicMode = false;
            }
        }

        if (enemyGhost.isDead)
        {
            if (!startEndConversation)
            {
                StartCoroutine(defeatedConversation());    
            }

            // The eye drops only when the defeat dialog is loaded and has ended.
            if (guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "Data/Level4_2.xml" && guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded)
            {
                dropEye_openDoor();
                player.GetComponent<PlayerProperties>().CinematicMode = false;
            }
        }
    }

    /// <summary>
    /// Each run handles one leg of the patrol. It steers toward that leg's target at moveSpeed
    /// until within 0.5 units, stops, picks the next state and restarts itself by name.
    /// </summary>
    IEnumerator Move()
    {
        if (moveState == MoveState.LEFTSPAWNER)
        {
            // At moveSpeed 1, a target 5 units away takes about 4.5 seconds, since the loop stops
            // at 0.5 units.
            while (Vector3.Distance(enemyMinionSpawnerLeft.transform.position, transform.position) > 0.5f)
            {
                Vector3 dir = enemyMinionSpawnerLeft.transform.position - transform.position;
                dir.Normalize();
                rigidbody.velocity = dir * moveSpeed;
                yield return null;
            }
            rigidbody.velocity = Vector3.zero;
            moveState = MoveState.INIT;
            StopCoroutine("Move");
            StartCoroutine("Move");
        }
        else if (moveState == MoveState.INIT)
        {
            while (Vector3.Distance(initPosition, transform.position) > 0.5f)
            {
                Vector3 dir = initPosition - transform.position;
                dir.Normalize();
                rigidbody.velocity = dir * moveSpeed;
                yield return null;
            }
            rigidbody.velocity = Vector3.zero;
            // isRight sends the next leg right and then flips, so INIT alternates between the
            // spawners.
            if (isRight)
            {
                moveState = MoveState.RIGHTSPAWNER;
                isRight = false;
            }
            else
            {
                moveState = MoveState.LEFTSPAWNER;
                isRight = true;
            }

            StopCoroutine("Move");
            StartCoroutine("Move");
        }
        else if (moveState == MoveState.RIGHTSPAWNER)
        {
            while (Vector3.Distance(enemyMinionSpawnerRight.transform.position, transform.position) > 0.5f)
            {
                Vector3 dir = enemyMinionSpawnerRight.transform.position - transform.position;
                dir.Normalize();
                rigidbody.velocity = dir * moveSpeed;
                yield return null;
            }
            rigidbody.velocity = Vector3.zero;
            moveState = MoveState.INIT;
            StopCoroutine("Move");
            StartCoroutine("Move");
        }
    }

    public void HideEye()
    {
        if (orb != null && orb.GetComponent<EnemyOrb>() != null)
        {
            orb.GetComponent<EnemyOrb>().Hide();
            // With its collider off, the hidden orb cannot be hit.
            orb.collider.enabled = false; //remove Critical collider;
            eyeState = false;
        }
    }

    public void ShowEye()
    {
        if (orb != null && orb.GetComponent<EnemyOrb>() != null)
        {
            orb.GetComponent<EnemyOrb>().fadeOutEye();
            orb.collider.enabled = true;
            eyeState = true;
        }
    }
}
