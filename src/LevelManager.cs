/*
 * Runs a six-level hunting game: the static level number picks which animals count toward the
 * current objective, how many of each are needed, and what objective text and sprite the GUI
 * manager shows. Start plays music, fades out the loading screen, sets the first objective sprite,
 * shows the level description once, and then gathers the animals by tag. Each frame Update calls
 * the current level's method. That method shows the goal, refreshes the map markers when asked,
 * and finishes the level once enough valid kills are recorded and the player's hunger bar is
 * nearly full. When a level finishes, the saved unlocked level is raised and the static level
 * number moves on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
    public Text description;
    public Image desImage;
    /// <summary>
    /// Static, so every LevelManager shares it and it keeps its value when a new scene loads; the
    /// whole flow branches on it.
    /// </summary>
    public static int levelno = 1;
    /// <summary>
    /// Raised only by checkValidKill; each level method compares it against that level's total
    /// target.
    /// </summary>
    public int enemyskilled;
    /// <summary>
    /// While true, the level methods skip the indicatorAll refresh; it must be set to false for one
    /// frame to rebuild the markers.
    /// </summary>
    public bool levelonce = true;
    /// <summary>
    /// Gates delaydescription so the description plays once; finishing a level clears it.
    /// </summary>
    public bool once;
    public bool issecondseason;
    /// <summary>
    /// Stops the delayfade hint from restarting on every frame once the kill target is met.
    /// </summary>
    public bool lastonce;
    public int duckdead, boardead, rabbitdead, chickendead, stagdead;
    /// <summary>
    /// Indexed by levelno minus one, so each array needs at least six entries for levels 1 to 6.
    /// </summary>
    public Sprite[] objectiveEnable, objectiveDisabled;
    ThidPersonExampleController player;
    public GameObject[] rabbits, stag, chicken, boar, duck;
    /// <summary>
    /// Must carry a Text component, because delayfade fades that component's alpha.
    /// </summary>
    public GameObject lastobj;
    /// <summary>
    /// The tag lookups run only after the half-second wait, so until then these arrays hold
    /// whatever the Inspector assigned.
    /// </summary>
    IEnumerator Start() {
        soundmanager.instanse.backgroundsound();
        Invoke("setobj", 1f);
        guimanager.instanse.loadingscreen.GetComponent<Image>().CrossFadeAlpha(0, 1f, false);
        player = FindObjectOfType<ThidPersonExampleController>();
        setinitial();
        yield return new WaitForSeconds(0.5f);
        // By now Update has set the level's description text.
        StartCoroutine(delaydescription(description.text));
        rabbits = GameObject.FindGameObjectsWithTag("rabbit");
        duck = GameObject.FindGameObjectsWithTag("duck");
        stag = GameObject.FindGameObjectsWithTag("stag");
        chicken = GameObject.FindGameObjectsWithTag("chicken");
        boar = GameObject.FindGameObjectsWithTag("boar");
    }

    void findobj(string tag, GameObject[] obj) {
        obj = GameObject.FindGameObjectsWithTag(tag);

    }

    /// <summary>
    /// Called by the Invoke in Start one second after load, once the loading-screen fade has had
    /// time to finish.
    /// </summary>
    public void setobj() {
        guimanager.instanse.loadingscreen.SetActive(false);
        guimanager.instanse.gameplaypanel = GameObject.Find("gameplay canvas");
    }
/// <summary>
/// Level n puts sprite n-1 in objective slot 0; a level number outside 1 to 6 leaves the objective
/// unchanged.
/// </summary>
void setinitial(){
        if(levelno==1) {
    
            guimanager.instanse.setObjective(0,objectiveEnable[0]);

        } else if(levelno==2){
    guimanager.instanse.setObjective(0,objectiveEnable[1]);

        } else if(levelno==3){
    guimanager.instanse.setObjective(0,objectiveEnable[2]);
  
        } else if(levelno==4){
   guimanager.instanse.setObjective(0,objectiveEnable[3]);
   
        } else if(levelno==5){
   guimanager.instanse.setObjective(0,objectiveEnable[4]);
  
        } else if(levelno==6){
    guimanager.instanse.setObjective(0,objectiveEnable[5]);
  
        }
    }
    /// <summary>
    /// Counts a kill only if that species is a target of the current level and its dead counter is
    /// still below the level's quota. Because &amp;&amp; binds tighter than ||, each species is
    /// checked on its own. For example, in level 3 a rabbit with rabbitdead at 2 adds nothing,
    /// while a boar with boardead at 1 counts. The quotas add up to each level's target, so in
    /// level 2 the 2 ducks plus 2 boars give 4.
    /// </summary>
    public void checkValidKill(string type)
    {
        if(levelno==1)
        {
            if(type=="rabbit" && rabbitdead<3)
            {
            enemyskilled++;
            }
        } else if(levelno==2){
                if(type=="duck" && duckdead<2 || type=="boar" && boardead<2)
                {
                                enemyskilled++;
              
                }

        } else if(levelno==3){
      if(type=="rabbit"&&rabbitdead<2 || type=="boar" && boardead<3)
      {
                    enemyskilled++;
      }
        } else if(levelno==4){
        if(type=="chicken"&&chickendead<2 || type=="stag" && stagdead<4)
        {
                    enemyskilled++;
        }

        } else if(levelno==5){
            if(type=="chicken"&&chickendead<2 || type=="boar" && boardead<2 || type=="rabbit" && rabbitdead<3)
            {
                              enemyskilled++;
          
            }
        } else if(levelno==6){
            if(type=="chicken"&&chickendead<3 || type=="boar" && boardead<2 || type=="rabbit" && rabbitdead<3  || type=="stag" && stagdead<3)
            {
                              enemyskilled++;
          
            }
        }

        }
    /// <summary>
    /// Levels 7 and 8 and any other value do nothing each frame.
    /// </summary>
    void Update() {

        if(levelno==1){
            level1();
        }
        else if(levelno==2){
            level2();
        } else if(levelno==3){
            level3();
        } else if(levelno==4){
            level4();
        } else if(levelno==5){
            level5();
        }else if(levelno==6){
            level6();
        } else if(levelno==7){
        } else if(levelno==8){
            
        }


    }
    /// <summary>
    /// Starts a 2-second fade-in, starts a 2-second fade-out after 2 seconds, then hides both
    /// elements after 2 more, about 4 seconds in total.
    /// </summary>
    IEnumerator delaydescription(string des)
    {
       if(!once)
       {
                description.CrossFadeAlpha(1,2,false);
       desImage.CrossFadeAlpha(1,2,false);

            description.gameObject.SetActive(true);
       desImage.gameObject.SetActive(true);
      
            description.text=des;
            yield return new WaitForSeconds(2);
       description.CrossFadeAlpha(0,2,false);
       desImage.CrossFadeAlpha(0,2,false);

      yield return new WaitForSeconds(2);
        description.gameObject.SetActive(false);
       desImage.gameObject.SetActive(false);
      
        once=true;
       }
    }

     /// <summary>
     /// Shows lastobj and starts fading its text after 10 seconds; the true argument makes the
     /// one-second fade ignore Time.timeScale.
     /// </summary>
     IEnumerator delayfade()
    {
                lastobj.SetActive(true);
      yield return new WaitForSeconds(10);
      lastobj.GetComponent<Text>().CrossFadeAlpha(0,1,true);
   

    }


        /// <summary>
        /// The level-complete branch needs all 3 kills and a hunger value of at least 0.95. With 3
        /// kills but lower hunger, the hint runs once. Otherwise the enabled objective sprite is
        /// reapplied every frame.
        /// </summary>
        void level1(){
        if(!levelonce){
            indicatorAll(3,0,0,0,0);
            levelonce=true;
        }
        guimanager.instanse.setobjtext(3,0,0,0,0);
        description.text="3 rabbits";
        if(enemyskilled==3 && player.hungerslider.value>=0.95f)
        {
             guimanager.instanse.setObjective(0,objectiveDisabled[0]);
                   guimanager.instanse.levelcomplete();
        
           // Raises the saved unlocked level only when it is lower, so replaying an earlier level
           // never lowers the saved progress.
           if(PlayerPrefs.GetInt("levelno")<2)
           PlayerPrefs.SetInt("levelno",2);
         // Clearing once lets delaydescription show the next level's text.
         once=false;
       levelno=2;
        }
        else if(enemyskilled==3 && lastonce==false){
            StartCoroutine(delayfade());
            lastonce=true;
        }
        else{
             guimanager.instanse.setObjective(0,objectiveEnable[0]);
        }
    }
    void level2(){
          if(!levelonce){
            indicatorAll(0,2,2,0,0);
            levelonce=true;
        }
         guimanager.instanse.setobjtext(0,2,2,0,0);
        description.text="2 boars \n2 ducks";
        if(enemyskilled==4 && player.hungerslider.value>=0.95f)
        {
            guimanager.instanse.setObjective(1,objectiveDisabled[1]);
                   guimanager.instanse.levelcomplete();
            
            if(PlayerPrefs.GetInt("levelno")<3)
           PlayerPrefs.SetInt("levelno",3);
          levelno=3;
         once=false;
        }
        else if(enemyskilled==4 && lastonce==false){
            StartCoroutine(delayfade());
            lastonce=true;
        }
        else{
         guimanager.instanse.setObjective(1,objectiveEnable[1]);  
        }
    }
    void level3(){
          if(!levelonce){
            indicatorAll(2,0,3,0,0);
            levelonce=true;
        }
         guimanager.instanse.setobjtext(2,0,3,0,0);
         description.text="2 rabbits \n3 boars";
        if(enemyskilled==5 && player.hungerslider.value>=0.95f)
        {guimanager.instanse.setObjective(2,objectiveDisabled[2]);
                   guimanager.instanse.levelcomplete();
           if(PlayerPrefs.GetInt("levelno")<4)
           PlayerPrefs.SetInt("levelno",4);
           levelno=4;
           once=false;
        }
        else if(enemyskilled==5 && lastonce==false){
            StartCoroutine(delayfade());
            lastonce=true;
        }
        else{
         guimanager.instanse.setObjective(2,objectiveEnable[2]);
        }
    }
     void level4(){
          if(!levelonce){
            indicatorAll(0,0,0,2,4);
            levelonce=true;
        }
         guimanager.instanse.setobjtext(0,0,0,2,4);
        description.text="2 chickens \n4 stags";
        if(enemyskilled==6 && player.hungerslider.value>=0.95f)
        {guimanager.instanse.setObjective(0,objectiveDisabled[3]);
                  guimanager.instanse.levelcomplete();
           if(PlayerPrefs.GetInt("levelno")<5)
           PlayerPrefs.SetInt("levelno",5);
            levelno=5;
             once=false;
        }
         else if(enemyskilled==6 && lastonce==false){
            StartCoroutine(delayfade());
            lastonce=true;
        }
        else{
         guimanager.instanse.setObjective(0,objectiveEnable[3]);
        }
    }
     void level5(){
          if(!levelonce){
            indicatorAll(3,0,2,2,0);
            levelonce=true;
        }
         guimanager.instanse.setobjtext(3,0,2,2,0);
         description.text="3 rabbits \n2 chickens \n2 boars";
        if(enemyskilled==7 && player.hungerslider.value>=0.95f)
        {guimanager.instanse.setObjective(1,objectiveDisabled[4]);
                   guimanager.instanse.levelcomplete();
           if(PlayerPrefs.GetInt("levelno")<6)
           PlayerPrefs.SetInt("levelno",6);
           levelno=6;
         once=false;
        }
         else if(enemyskilled==7 && lastonce==false){
            StartCoroutine(delayfade());
            lastonce=true;
        }
        else{
         guimanager.instanse.setObjective(1,objectiveEnable[4]);
        }
    }
     void level6(){
          if(!levelonce){
            indicatorAll(3,0,2,3,3);
            levelonce=true;
        }
         guimanager.instanse.setobjtext(3,0,2,3,3);
         description.text="3 stags \n2 boars \n3 chickens \n3 rabbits";
        // The target is 11, the sum of the quotas in checkValidKill: 3 chickens, 2 boars, 3
        // rabbits and 3 stags.
        if(enemyskilled==11 && player.hungerslider.value>=0.95f)
        {guimanager.instanse.setObjective(2,objectiveDisabled[5]);
                   guimanager.instanse.levelcomplete();
      
            levelno=5;
         once=false;
        }
        else if(enemyskilled==11 && lastonce==false){
            StartCoroutine(delayfade());
            lastonce=true;
        }
        else{
         guimanager.instanse.setObjective(2,objectiveEnable[5]);
        }
    }
    /// <summary>
    /// An animal still counts as needed while its dead counter is below the limit, so a limit of 0
    /// means never needed. For each non-null object with a makeMapObject within 200 units of the
    /// player, the object is switched on, or its parent is in the second season. It gets a map
    /// marker only if its species is still needed; otherwise any marker is removed. Objects that
    /// are farther away lose their marker and are switched off. Objects without makeMapObject are
    /// never changed.
    /// </summary>
    void indicators(int limit,GameObject[] ob,int deadanimal){
        bool ableindicator=false;
        if(deadanimal<limit){
            ableindicator=true;
        } else{
             ableindicator=false;
        }
         foreach(GameObject i in ob){
             if(ableindicator && i!=null){
                if(Vector3.Distance(player.transform.position,i.transform.position)<200  && i.GetComponent<makeMapObject>()){

                    // In the second season the tagged object is a child, so its parent is what
                    // gets shown or hidden.
                    if(issecondseason)
                  i.transform.parent.gameObject.SetActive(true);
                else
                  i.SetActive(true);
              if(!i.GetComponent<makeMapObject>().active)
              i.GetComponent<makeMapObject>().makeobject();
     
          } else{
              if(i.GetComponent<makeMapObject>()){
        if(i.GetComponent<makeMapObject>().active)
         i.GetComponent<makeMapObject>().OnDestroy();
         
         if(issecondseason)
               i.transform.parent.gameObject.SetActive(false);
            else
              i.SetActive(false);
              }
          }
             } else if(i!=null){

                    if(Vector3.Distance(player.transform.position,i.transform.position)<200 &&  i.GetComponent<makeMapObject>()){

                    if(issecondseason)
                    i.transform.parent.gameObject.SetActive(true);
                else
                    i.SetActive(true);
              if(i.GetComponent<makeMapObject>().active)
              i.GetComponent<makeMapObject>().OnDestroy();
     

          } else{
              if(i.GetComponent<makeMapObject>()){
        if(i.GetComponent<makeMapObject>().active)
         i.GetComponent<makeMapObject>().OnDestroy();

         if(issecondseason)
               i.transform.parent.gameObject.SetActive(false);
            else
              i.SetActive(false);
              }
          }

             }

         }
    }
      /// <summary>
      /// Arguments go in rabbit, duck, boar, chicken, stag order. For example, level 2's
      /// (0,2,2,0,0) marks only ducks and boars.
      /// </summary>
      void indicatorAll(int rabbitlimit,int ducklimit,int boarlimit, int chickenlimit, int staglimit){
        indicators(rabbitlimit,rabbits,rabbitdead);
        indicators(ducklimit,duck,duckdead);
        indicators(boarlimit,boar,boardead);
        indicators(chickenlimit,chicken,chickendead);
        indicators(staglimit,stag,stagdead);
    }
 

}
