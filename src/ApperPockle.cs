/*
 * Spawns numbered characters into the scene on a timer and removes them when clicked, recording
 * each find. Update advances countUp, clamped to maxPockle * nextApperTime, and calls
 * LoadCharacter when countUp reaches (pockleValueNow + 1) * nextApperTime, so each character on
 * the field pushes the next spawn one interval later. deleteCharacter lowers countUp by one
 * interval to keep that in step. LoadCharacter puts each new character in slot 0 of active_ossans,
 * and Update pulls later entries down into slots left empty by destroyed ones. While no character
 * is present, Update shows a countdown in place of the count label kept by RenewPockleInfo.
 */
using UnityEngine;

public class ApperPockle : MonoBehaviour
{  
    //アクセスパス
    public Entity_Pockle PockleFile;
    public GameObject COMMON;

    //インスペクターで行う
    public GameObject pockleModel;
    /// <summary>
    /// Set by LoadCharacter and LoadAllCharacter before spawning; it indexes
    /// PockleFile.sheets[0].list and DataManager.pockleData, which this class reads with numbers 1
    /// to 36.
    /// </summary>
    public int instantPockleNo;//次に召喚されるキャラの番号 

    /// <summary>
    /// Together with nextApperTime it sets the cap on countUp, maxPockle * nextApperTime, so Update
    /// only spawns while pockleValueNow is below maxPockle. It also sizes the shift in
    /// LoadCharacter, so active_ossans needs at least maxPockle slots.
    /// </summary>
    public int maxPockle;//Scene単位のポックルの最大数
    /// <summary>
    /// Seconds per character; the countdown label is worked out against it.
    /// </summary>
    public int nextApperTime;//次のポックルまでの時間

    //現状のOssanの数
    public int pockleValueNow;

    //出現したポッケの大きさ
    public float pockleScale;
    
    //インスペクターでbutton削除
    public GameObject apperMark;//ポックルマークを削除
    public GameObject timerMark;//タイマーマークを削除
    public GameObject cut10sBtn;
    public GameObject sideBase;//Baseを削除
    public GameObject pockleFolder;
    /// <summary>
    /// Newest spawn sits at index 0. LoadCharacter shifts entries toward the end, and Update moves
    /// them back toward index 0 once the slot before them has been destroyed. Update reads index
    /// pockleValueNow, so the array must be longer than the number of characters present.
    /// </summary>
    public GameObject[] active_ossans;//出現しているOssan

    public GameObject TimeBar;

    /// <summary>
    /// Accumulated spawn time in seconds, not reset on each spawn; with k characters present, the
    /// next appears once it reaches (k + 1) * nextApperTime.
    /// </summary>
    public float countUp;

    /// <summary>
    /// True while a never-found character is on the field. It stops LoadCharacter from forcing
    /// another unfound number until deleteCharacter clears it.
    /// </summary>
    public bool isActiveNewPockle;
    public GameObject NewPockleInfo;

    public GameObject KingHouseModel;
    /// <summary>
    /// Makes sure the house model is instantiated only the first time number 35 is spawned.
    /// </summary>
    public bool isKingHouseApper;

    /// <summary>
    /// When true, the next spawn is number 36 as a floating character, and after that spawn the
    /// timer stops.
    /// </summary>
    public bool isReturnEnding;

    void Update(){
        // Only one of clamp, floor or advance happens per frame. A value that steps past the cap
        // is therefore held at the cap on the following frame, and a negative value is pulled back
        // to 0.
        if (countUp >= maxPockle * nextApperTime)
        {
            countUp = maxPockle * nextApperTime;
        }
        else if (countUp < 0)
        {
            countUp = 0;
        }
        else countUp += Time.deltaTime;
        // Example with nextApperTime 60 and maxPockle 3: the cap is 180. With no characters the
        // first spawns at 60, with one present the next spawns at 120, and with two at 180. With
        // three, the threshold of 240 is above the cap, so spawning waits for a deletion.
        if (countUp <= maxPockle * nextApperTime && countUp >= (pockleValueNow + 1) * nextApperTime) LoadCharacter();

        // A destroyed GameObject tests false in Unity, so each frame any entry just past an
        // emptied slot moves down one place; a gap several slots deep takes several frames to
        // close.
        for (int i = pockleValueNow; i >= 1; i--)
        {
            if (!active_ossans[i - 1])
            {
                active_ossans[i - 1] = active_ossans[i];
                active_ossans[i] = null;
            }
        }

        // With the field empty the panel shows a countdown instead of the count label. The
        // apperMark check makes the swap and the colour change happen only once.
        if (pockleValueNow==0) {
            if (apperMark.activeSelf) {
                apperMark.SetActive(false);
                timerMark.SetActive(true);
                TimeBar.SetActive(true);
                sideBase.GetComponent<UITexture>().color = new Color(0.5058824f, 0.9372549f, 1f);
            }
        
            // Example: nextApperTime 60 and countUp 12.3 give value 47, so the label reads 48 and
            // the bar fill is 48 / 60 = 0.8. The fill always divides by 60.
            int value = Mathf.FloorToInt(nextApperTime - countUp);
            timerMark.transform.GetComponentInChildren<UILabel>().text = ""+(value+1);
            float fill = (value+1)/60f;

            TimeBar.GetComponent<UISprite>().fillAmount = fill;

            // The skip button stays hidden for the first 15 seconds and appears during the next
            // second. After 16 seconds it keeps whatever state it has, so once Cut10Sec hides it,
            // it stays hidden for the rest of that countdown.
            if (countUp <= 15)
            {
                cut10sBtn.SetActive(false);
            }
            else if (countUp <= 16)
            {
                cut10sBtn.SetActive(true);
            }
        }else{
            // On the first frame with a character present, swap back to the count display and
            // refresh its label. LoadCharacter's own RenewPockleInfo call wrote nothing because
            // apperMark was still hidden then.
            if(timerMark.activeSelf){
                apperMark.SetActive(true);
                timerMark.SetActive(false);
                TimeBar.SetActive(false);
                sideBase.GetComponent<UITexture>().color = new Color(1f, 0.8156863f, 0.41960785f);
                RenewPockleInfo();
            }        
        }
    }
    // Ossanキャラ生成処理
    void LoadCharacter(){
        // Ending path: spawns number 36 at its fixed place at unit scale with its motion off, and
        // replaces its CharacterController with GodFloatSky. It then disables this component, so
        // Update no longer counts or spawns. This character is not added to active_ossans.
        if (isReturnEnding)
        {
            pockleValueNow++;
            instantPockleNo = 36;
            GameObject newPockle = Instantiate(pockleModel) as GameObject;
            newPockle.transform.parent = pockleFolder.transform;
            newPockle.name = "pockle" + instantPockleNo;
            GetComponent<ChangeTex>().SelectTexture(newPockle, instantPockleNo);

            //pockleの番号を渡す
            newPockle.GetComponent<CharacterMotion>().myPockleNo = instantPockleNo;

            //簡単にするために、とりあえず足しておく(ポッケルファイルがHeartにデータが入っているな6とか)
            newPockle.GetComponent<CharacterMotion>().myPockleHeart = PockleFile.sheets[0].list[instantPockleNo].Heart;

            newPockle.transform.position = NewPocklePos(instantPockleNo);
            newPockle.transform.eulerAngles = NewPockleAngle(instantPockleNo);

            newPockle.GetComponent<CharacterMotion>().enabled = false;

            newPockle.transform.localScale = new Vector3(1f, 1f, 1f);

            Destroy(newPockle.GetComponent<CharacterController>());
            newPockle.AddComponent<GodFloatSky>();
            newPockle.GetComponent<GodFloatSky>().floatValue = 0.1f;

            enabled = false;
        }
        else
        {
            pockleValueNow++;

            //ポケール対象を判断する
            instantPockleNo = COMMON.GetComponent<DataManager>().RandamPockleNo();
            // A random number is used unless an unfound character is already on the field. If none
            // is, the lowest number whose find count in pockleData is 0 replaces the random one
            // and the notice is shown. If every number from 1 to 36 has been found, the random
            // pick stands.
            if (!isActiveNewPockle)
            {
                for (int i = 1; i <= 36; i++)
                {
                    if (COMMON.GetComponent<DataManager>().pockleData[i] == 0)
                    {
                        instantPockleNo = i;
                        isActiveNewPockle = true;
                        NewPockleInfo.SetActive(true);
                        break;
                    }
                }
            }

            //ほんとに召喚
            GameObject newPockle = Instantiate(pockleModel) as GameObject;
            newPockle.transform.parent = pockleFolder.transform;
            newPockle.name = "pockle" + instantPockleNo;
            GetComponent<ChangeTex>().SelectTexture(newPockle, instantPockleNo);

            newPockle.transform.localScale = new Vector3(pockleScale, pockleScale, pockleScale);

            //pockleの番号を渡す
            newPockle.GetComponent<CharacterMotion>().myPockleNo = instantPockleNo;

            //簡単にするために、とりあえず足しておく(ポッケルファイルがHeartにデータが入っているな6とか)
            if (pockleScale == 20f)
            {
                // The heart value grows with the scene scale: at scale 20 the sheet's Heart is
                // tripled, at 5 it is doubled, and at any other scale it is used as read.
                newPockle.GetComponent<CharacterMotion>().myPockleHeart = PockleFile.sheets[0].list[instantPockleNo].Heart * 3;
            }
            else if (pockleScale == 5f)
            {
                newPockle.GetComponent<CharacterMotion>().myPockleHeart = PockleFile.sheets[0].list[instantPockleNo].Heart * 2;
            }
            else
            {
                newPockle.GetComponent<CharacterMotion>().myPockleHeart = PockleFile.sheets[0].list[instantPockleNo].Heart;
            }

            //出現位置
            //取ってない時は指定した所から出現、取った時はランダムエリアから出現
            if (COMMON.GetComponent<DataManager>().pockleData[instantPockleNo] == 0)
            {
                //キャラを指定位置から
                newPockle.transform.position = NewPocklePos(instantPockleNo);
                newPockle.transform.eulerAngles = NewPockleAngle(instantPockleNo);

                //動かないようにスクリプト止める
                newPockle.GetComponent<CharacterMotion>().enabled = false;

                //終わりポケルは強制コンプリート
                if (instantPockleNo == 36)
                {
                    // Number 36 found for the first time ends the run. It floats at unit scale,
                    // the entries of active_ossans up to the current count are destroyed, and this
                    // component is disabled so nothing more spawns.
                    newPockle.transform.localScale = new Vector3(1f, 1f, 1f);

                    Destroy(newPockle.GetComponent<CharacterController>());
                    newPockle.AddComponent<GodFloatSky>();
                    newPockle.GetComponent<GodFloatSky>().floatValue = 0.1f;

                    //現在の召喚されているキャラを消す
                    for (int i = 0; i < pockleValueNow; i++)
                    {
                        Destroy(active_ossans[i]);
                    }

                    enabled = false;
                }
            }
            else if (COMMON.GetComponent<DataManager>().level <= 3)
            {
                // Found characters drop from a height of 4.5 at a random spot. The area is 6 by 6
                // at DataManager level 3 or below and 14 by 16 otherwise.
                newPockle.transform.position = new Vector3(Random.Range(-3f, 3f), 4.5f, Random.Range(-3f, 3f));
            }
            else
            {
                //ランダムな位置から召喚させる
                newPockle.transform.position = new Vector3(Random.Range(-7f, 7f), 4.5f, Random.Range(-8.5f, 7.5f));
            }

            //特殊命令
            if (instantPockleNo == 6)
            {
                //寝てるとる
                newPockle.GetComponent<CharacterMotion>().enabled = true;
                // Number 6 gets its motion script turned back on with Sleep set, even when it was
                // just placed at its fixed spot with motion disabled.
                newPockle.GetComponent<CharacterMotion>().Sleep = true;
            }
            else if (instantPockleNo == 30)
            {
                //パパパパ
                if (pockleScale >= 20f)
                {
                    // Number 30 is enlarged to twice the scene scale at 20 or above, otherwise to
                    // three times. It is always moved to its fixed position, even when already
                    // found.
                    newPockle.transform.localScale = new Vector3(pockleScale * 2, pockleScale * 2, pockleScale * 2);
                }
                else
                {
                    newPockle.transform.localScale = new Vector3(pockleScale * 3, pockleScale * 3, pockleScale * 3);
                }
                newPockle.transform.position = NewPocklePos(instantPockleNo);
            }
            else if (instantPockleNo == 35 && isKingHouseApper == false)
            {
                //ああああお部屋が変わるう
                isKingHouseApper = true;
                // The first time 35 appears, the house model is spawned and 35 is pinned in place
                // with its motion off. Later appearances keep the placement chosen above.
                Instantiate(KingHouseModel);
                newPockle.transform.position = NewPocklePos(instantPockleNo);
                newPockle.transform.eulerAngles = NewPockleAngle(instantPockleNo);
                newPockle.GetComponent<CharacterMotion>().enabled = false;
            }

            //一番前に召喚したので配列を一つずらす
            for (int i = maxPockle - 1; i > 0; i--)
            { //上の値一つずつを下に置く動きをしていく
                // Shifts every entry up one slot, dropping whatever sat in slot maxPockle - 1, so
                // the new character can take slot 0.
                active_ossans[i] = active_ossans[i - 1];
            }
            active_ossans[0] = newPockle;

            //召喚したキャラの数を表示
            RenewPockleInfo();
        }
    }
    /// <summary>
    /// Spawns all 36 numbers at once at random spots with the sheet's Heart unscaled, raising
    /// pockleValueNow by 36. Unlike LoadCharacter, it does not touch active_ossans, the
    /// new-character notice or any special number.
    /// </summary>
    public void LoadAllCharacter()
    {
        for (int i = 1; i <= 36; i++)
        {
            pockleValueNow++;
            instantPockleNo = i;

            GameObject newPockle = Instantiate(pockleModel) as GameObject;
            newPockle.transform.parent = pockleFolder.transform;
            newPockle.name = "pockle" + instantPockleNo;
            GetComponent<ChangeTex>().SelectTexture(newPockle, instantPockleNo);

            newPockle.transform.localScale = new Vector3(pockleScale, pockleScale, pockleScale);

            //pockleの番号を渡す
            newPockle.GetComponent<CharacterMotion>().myPockleNo = instantPockleNo;

            //簡単にするために、とりあえず足しておく(ポッケルファイルがHeartにデータが入っているな6とか)
            newPockle.GetComponent<CharacterMotion>().myPockleHeart = PockleFile.sheets[0].list[instantPockleNo].Heart;


            //ランダムな位置から召喚させる
            newPockle.transform.position = new Vector3(Random.Range(-7f, 7f), 4.5f, Random.Range(-8.5f, 7.5f));

            //召喚したキャラの数を表示
            RenewPockleInfo();
        }
    }

    /// <summary>
    /// Fixed spawn position for each number from 1 to 36, used for characters not yet found and for
    /// the special numbers; any other number gets (0, 6, 0).
    /// </summary>
    public Vector3 NewPocklePos(int no)
    {
        Vector3 newPos = new Vector3(0, 6f, 0);
        switch (no)
        {
            case 1:
                newPos = new Vector3(6.14f, 0.8f, 7.05f);
                break;
            case 2:
                newPos = new Vector3(6.9f, 3.1f, 4.3f);
                break;
            case 3:
                newPos = new Vector3(1.3f, 2.4f, -5.88f);
                break;
            case 4:
                newPos = new Vector3(-0.53f, 1.7f, -1);
                break;
            case 5:
                newPos = new Vector3(-6.8f, 2f, -6.2f);
                break;
            case 6:
                newPos = new Vector3(-4f, 2.13f, -7.8f);
                break;
            case 7:
                newPos = new Vector3(6.66f, 3f, -4.75f);
                break;
            case 8:
                newPos = new Vector3(6.8f, 1.3f, -4.4f);
                break;
            case 9:
                newPos = new Vector3(-7.5f, 3.72f, 1);
                break;
            case 10:
                newPos = new Vector3(-1f, 0, -7.5f);
                break;
            case 11:
                newPos = new Vector3(6.8f, 5.73f, 0);
                break;
            case 12:
                newPos = new Vector3(-6.1f, 3.28f, 3.74f);
                break;
            case 13:
                newPos = new Vector3(6.2f, 3.56f, 9.1f);
                break;
            case 14:
                newPos = new Vector3(6.2f, 4.3f, -2.4f);
                break;
            case 15:
                newPos = new Vector3(-2.55f, 0, -7.3f);
                break;
            case 16:
                newPos = new Vector3(6.4f, 1.3f, 1.65f);
                break;
            case 17:
                newPos = new Vector3(6.1f, 0.68f, 8.95f);
                break;
            case 18:
                newPos = new Vector3(5.8f, 0.5f, -4.02f);
                break;
            case 19:
                newPos = new Vector3(6.9f, 2.2f, -3.6f);
                break;
            case 20:
                newPos = new Vector3(-6.9f, 6.69f, 5.2f);
                break;
            case 21:
                newPos = new Vector3(-6f, 1.4f, 2.8f);
                break;
            case 22:
                newPos = new Vector3(6.88f, 4.2f, -4.75f);
                break;
            case 23:
                newPos = new Vector3(4.75f, 0.68f, -9.0f);
                break;
            case 24:
                newPos = new Vector3(-7.05f, 2.08f, -1f);
                break;
            case 25:
                newPos = new Vector3(-6.6f, 0, 6.8f);
                break;
            case 26:
                newPos = new Vector3(-6.4f, 3, 4.8f);
                break;
            case 27:
                newPos = new Vector3(6.6f, 2.2f, -1.8f);
                break;
            case 28:
                newPos = new Vector3(-7.5f, 3.72f, -4.3f);
                break;
            case 29:
                newPos = new Vector3(6.8f, 2.15f, -7.2f);
                break;
            case 30:
                newPos = new Vector3(0f, 1.63f, -7f);
                break;
            case 31:
                newPos = new Vector3(6.4f, 1.32f, -3.6f);
                break;
            case 32:
                newPos = new Vector3(-6.4f, 0f, -9.8f);
                break;
            case 33:
                newPos = new Vector3(2.5f, 3.32f, 10f);
                break;
            case 34:
                newPos = new Vector3(6.9f, 7.33f, 0f);
                break;
            case 35:
                newPos = new Vector3(7f, 5.86f, -1.95f);
                break;
            case 36:
                newPos = new Vector3(0f, 4, 0);
                break;
        }
        return newPos;
    }

    /// <summary>
    /// Rotations to match the fixed spawn spots, turning only about the vertical axis; numbers
    /// outside 1 to 36 get no rotation.
    /// </summary>
    public Vector3 NewPockleAngle(int no)
    {
        Vector3 newVector = new Vector3(0, 0, 0);
        {
            switch (no)
            {
                case 1:
                    newVector = new Vector3(0f, -90f, 0f);
                    break;
                case 2:
                    newVector = new Vector3(0f, -90f, 0f);
                    break;
                case 3:
                    newVector = new Vector3(0f, 0f, 0f);
                    break;
                case 4:
                    newVector = new Vector3(0f, 0f, 0f);
                    break;
                case 5:
                    newVector = new Vector3(0f, 90f, 0f);
                    break;
                case 6:
                    newVector = new Vector3(0f, 0f, 0f);
                    break;
                case 7:
                    newVector = new Vector3(0f, -90f, 0f);
                    break;
                case 8:
                    newVector = new Vector3(0f, -90f, 0f);
                    break;
                case 9:
                    newVector = new Vector3(0f, 90f, 0f);
                    break;
                case 10:
                    newVector = new Vector3(0f, 90f, 0f);
                    break;
                case 11:
                    newVector = new Vector3(0f, -30f, 0f);
                    break;
                case 12:
                    newVector = new Vector3(0f, 90f, 0f);
                    break;
                case 13:
                    newVector = new Vector3(0f, -150f, 0f);
                    break;
                case 14:
                    newVector = new Vector3(0f, -90f, 0f);
                    break;
                case 15:
                    newVector = new Vector3(0f, -0f, 0f);
                    break;
                case 16:
                    newVector = new Vector3(0f, 180f, 0f);
                    break;
                case 17:
                    newVector = new Vector3(0f, -150f, 0f);
                    break;
                case 18:
                    newVector = new Vector3(0f, -90f, 0f);
                    break;
                case 19:
                    newVector = new Vector3(0f, -90f, 0f);
                    break;
                case 20:
                    newVector = new Vector3(0f, 90f, 0f);
                    break;
                case 21:
                    newVector = new Vector3(0f, 90f, 0f);
                    break;
                case 22:
                    newVector = new Vector3(0f, -90f, 0f);
                    break;
                case 23:
                    newVector = new Vector3(0f, 0f, 0f);
                    break;
                case 24:
                    newVector = new Vector3(0f, 0f, 0f);
                    break;
                case 25:
                    newVector = new Vector3(0f, 90f, 0f);
                    break;
                case 26:
                    newVector = new Vector3(0f, 90f, 0f);
                    break;
                case 27:
                    newVector = new Vector3(0f, -90f, 0f);
                    break;
                case 28:
                    newVector = new Vector3(0f, 90f, 0f);
                    break;
                case 29:
                    newVector = new Vector3(0f, -90f, 0f);
                    break;
                case 30:
                    newVector = new Vector3(0f, -0f, 0f);
                    break;
                case 31:
                    newVector = new Vector3(0f, 0f, 0f);
                    break;
                case 32:
                    newVector = new Vector3(0f, -0f, 0f);
                    break;
                case 33:
                    newVector = new Vector3(0f, 180f, 0f);
                    break;
                case 34:
                    newVector = new Vector3(0f, -90f, 0f);
                    break;
                case 35:
                    newVector = new Vector3(0f, -90f, 0f);
                    break;
                case 36:
                    newVector = new Vector3(0f, 90f, 0f);
                    break;
            }
        }
        return newVector;
    }

    // ポックルをボタンでクリックされたらの処理
    public void deleteCharacter(GameObject target){
        // Handles a click on a character. A first find clears the new-character notice. The find
        // count for that number then rises by one and is saved to PlayerPrefs under KEY_POCKLE_
        // plus the number, and pockleData decides fixed or random placement on later spawns.
        int no = target.GetComponent<CharacterMotion>().myPockleNo;

        if (COMMON.GetComponent<DataManager>().pockleData[no] == 0)
        {
            isActiveNewPockle = false;
            NewPockleInfo.SetActive(false);
        }
        COMMON.GetComponent<DataManager>().pockleData[no]++;// 見つけた
        int saveNumber = COMMON.GetComponent<DataManager>().pockleData[no];
        PlayerPrefs.SetInt("KEY_POCKLE_" + no, saveNumber);

        Destroy(target);
        pockleValueNow--;
        RenewPockleInfo();
        COMMON.GetComponent<TimeManager>().UpdateTime();

        // Emptying the field restarts the countdown from 0 and asks for a banner 2 seconds later.
        // Otherwise countUp drops by one interval to match the lower threshold. With nextApperTime
        // 60, two present and countUp 150, the next spawn is 30 seconds away at 180. After one is
        // deleted, countUp is 90 against a threshold of 120, still 30 seconds away.
        if (pockleValueNow == 0) {
            countUp = 0;
            Invoke("WaitTimeBanner", 2f);
        } else {
            countUp -= nextApperTime;
        }
    }
    /// <summary>
    /// Called by name through Invoke from deleteCharacter, so renaming it would silently stop the
    /// banner request.
    /// </summary>
    public void WaitTimeBanner(){
        COMMON.GetComponent<MainScript>().SelectBannerAd();
    }

    /// <summary>
    /// Moves the timer 10 seconds ahead and requests an interstitial ad; with the countdown at 48,
    /// the label next shows 38.
    /// </summary>
    public void Cut10Sec(){
            cut10sBtn.SetActive(false);
            countUp += 10;
            COMMON.GetComponent<MainScript>().SelectIntersAd();
     }

    // 召喚できるポックルの数を更新する関数    
    public void RenewPockleInfo(){
        // Writes the count as current over maximum, for example 2/3. While the countdown is
        // showing nothing is written, which is why Update calls this again when it swaps the count
        // label back.
        if (apperMark.activeSelf) {
            apperMark.transform.GetComponentInChildren<UILabel>().text = "" + pockleValueNow + "/" + maxPockle;                    
        }
   }
}
