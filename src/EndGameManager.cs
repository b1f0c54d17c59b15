/*
 * Runs the end-of-level screen. LaunchEndGameMenu shows a "stage complete" banner, and a coroutine
 * then swaps it for the menu. The menu colours three stars: level finished, all money collected,
 * and no more than one attempt. The results go to GameManager for the current level index, the
 * next index is also updated, and the data is saved.
 */
using UnityEngine;
using System.Collections;

public class EndGameManager : MonoBehaviour {

    [SerializeField]
    public Animator endgameStageComplete;
    public Color successColor, notsuccessColor;
    public MeshRenderer start1, start2, start3;
    public GameObject nextLevelButton;
    public TextMesh moneyCollected;

    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
        // The banner stays hidden until LaunchEndGameMenu turns it back on.
        endgameStageComplete.gameObject.SetActive(false);

        Desactivate();
    }

    public void LaunchEndGameMenu()
    {	
        endgameStageComplete.gameObject.SetActive(true);
        endgameStageComplete.SetTrigger("open");
        // Activate has to run before StartCoroutine, because Unity cannot start a coroutine on an
        // inactive GameObject.
        Activate();
        StartCoroutine(EndGameStat());
    }

    IEnumerator EndGameStat()
    {
        // The banner shows for 2.5 s, and the close animation gets 1.5 s, so the menu appears 4 s
        // after launch.
        yield return new WaitForSeconds(2.5f);
        
        endgameStageComplete.SetTrigger("close");

        yield return new WaitForSeconds(1.5f);

        endgameStageComplete.gameObject.SetActive(false);

        if (GameManager.lvlmanager.IsLastLevel())
        {
            nextLevelButton.SetActive(false);
        }
        else
        {
            nextLevelButton.SetActive(true);
        }

        animator.SetTrigger("endgamein");

        //1) normal end of the level so highlight the first star
        start1.material.color = successColor;

        //2) check money number
        int levelmoney = GameManager._this.GetCurrentLevel().moneynumber;
        // This shows collected against the level total, for example "3 / 5".
        moneyCollected.text = MoneyCollector.MoneyCollected + " / " + levelmoney;
        bool allmoneycollected;
        if (GameManager.moneyCollector.CheckIfMoneyCollectedIsFull(levelmoney))
        {
            allmoneycollected = true;
            start2.material.color = successColor;
        }
        else
        {
            allmoneycollected = false;
            start2.material.color = notsuccessColor;
        }

        //3) check how many times the player died
        bool perfectrun;
        // One attempt counts as a perfect run; two or more colour the third star with
        // notsuccessColor.
        if (GameManager._this.player.Currentatempts <= 1)
        {
            perfectrun = true;
            start3.material.color = successColor;
        }
        else
        {
            perfectrun = false;
            start3.material.color = notsuccessColor;
        }

        GameManager._this.UpdateLevelData(GameManager.lvlmanager.GetCurrentIndex(), true, true, MoneyCollector.MoneyCollected, allmoneycollected, perfectrun);
        GameManager._this.UpdateLevelData(GameManager.lvlmanager.GetCurrentIndex() + 1, true);

        GameManager._this.SaveLevelData();

    }

    public void CloseEndGameMenu()
    {

        // The out trigger fires only while layer 0 is in the "endgamemenuin" state, so calls made
        // at other times do nothing.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("endgamemenuin"))
        {
            animator.SetTrigger("endgameout");

        }
    }

    public void Desactivate()
    {
        gameObject.SetActive(false);
    }

    public void Activate()
    {
        gameObject.SetActive(true);
    }


}
