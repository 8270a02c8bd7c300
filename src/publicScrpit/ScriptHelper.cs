/*
 * Static helpers shared by the three game modes, most of which read and write PlayerPrefs and push
 * the results into UI Text, GUIText and Image components. Board methods take arrays of tile
 * objects whose child GUIText holds a number and whose SpriteRenderer sprite marks whether the
 * tile is occupied, and all of them parse that text with int.Parse. Saving runs through SavingMap
 * or OverSavingMap, which keep the stored score, best and largest-tile keys from going down, and
 * LoadingMap or ReturnMainPanel show them again. EnterModeLanguage sets the count prefix that
 * PressToolBtn later shows, and PressToolBtn calls HideGameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
namespace publicScrpit
{
    /// <summary>
    /// Holds no state of its own; every method is static and works only on its arguments,
    /// PlayerPrefs and singleton instances.
    /// </summary>
    public class ScriptHelper  {

        /// <summary>
        /// 生成随机数 
        /// </summary>
        public static int[] randomNumber()
        {
            // Builds a random ordering of 0 to 24 by drawing and rejecting values already taken,
            // so each number appears exactly once.
            int[] result = new int[25];
            List<int> list = new List<int>();
            while (list.Count < 25)
            {
                // Random.Range with int bounds excludes the upper bound, so draws fall in 0 to 24,
                // which are exactly the 25 values the loop needs to finish.
                int drawn = Random.Range(0, 25);
                if (!list.Contains(drawn))
                {
                    list.Add(drawn);
                }
            }
            // Copies the list into a fixed 25-slot array in draw order.
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = list[i];
            }
            return result;
        }
        /// <summary>
        /// 检测文本的值
        /// </summary>
        /// <param name="model">文本的键</param>
        /// <param name="AssignTxt">文本</param>
        public static void AssignValueForString(string model, Text AssignTxt)
        {
            // A missing key and a stored "0" both show "0"; any other stored string is shown as it
            // is.
            if (PlayerPrefs.HasKey(model))
            {
                if (PlayerPrefs.GetString(model) == 0.ToString())
                {
                     AssignTxt.text = 0.ToString();
                }
                else
                {
                    AssignTxt.text = PlayerPrefs.GetString(model);
                }
            }
            else
            {
                AssignTxt.text = 0.ToString();
            }
        }
        /// <summary>
        /// 检测文本的值
        /// </summary>
        /// <param name="model">文本的键</param>
        /// <param name="AssignTxt">文本</param>
        public static void AssignValueForInt(string model, Text AssignTxt)
        {
            // Same rule as the string version, but for int keys, so a missing key shows "0"
            // instead of an empty value.
            if (PlayerPrefs.HasKey(model))
            {
                if (PlayerPrefs.GetInt(model) == 0)
                {
                     AssignTxt.text = 0.ToString();
                }
                else
                {
                    AssignTxt.text = PlayerPrefs.GetInt(model).ToString();
                }
            }
            else
            {
                AssignTxt.text = 0.ToString();
            } 
        }
        /// <summary>
        /// Colours the first count images by tier and the rest grey-blue; count values outside 0 to
        /// 5 leave every image unchanged. Cases 1 to 4 index up to count - 1, so imgArr needs at
        /// least count entries.
        /// </summary>
        public static void HealImgShow(int count, Image[] imgArr)
        {
            switch (count)
            {
                // With count 0 the loop starts at index 0 and greys every image.
                case 0:
                    for (int i = count; i < imgArr.Length; i++)
                    {
                        imgArr[i].color = new Color(0.68f, 0.75f, 0.76f);
                    }
                    break;
                case 1:
                    // Only one image is lit at this tier, so just index 0 gets the orange colour.
                    imgArr[count - 1].color = new Color(0.95f, 0.62f, 0.47f);
                    for (int i = count; i < imgArr.Length; i++)
                    {
                        imgArr[i].color = new Color(0.68f, 0.75f, 0.76f);
                    }
                    break;
                case 2:
                    // For example, count 3 with five images lights indices 0, 1 and 2 yellow and
                    // greys 3 and 4.
                    for (int i = 0; i <= count - 1; i++)
                    {
                        imgArr[i].color = new Color(0.81f, 0.8f, 0.46f);
                    }
                    for (int i = count; i < imgArr.Length; i++)
                    {
                        imgArr[i].color = new Color(0.68f, 0.75f, 0.76f);
                    }
                    break;
                case 3:
                    for (int i = 0; i <= count - 1; i++)
                    {
                        imgArr[i].color = new Color(0.81f, 0.8f, 0.46f);
                    }
                    for (int i = count; i < imgArr.Length; i++)
                    {
                        imgArr[i].color = new Color(0.68f, 0.75f, 0.76f);
                    }
                    break;
                case 4:
                    for (int i = 0; i <= count - 1; i++)
                    {
                        imgArr[i].color = new Color(0.55f, 0.78f, 0.29f);
                    }
                    for (int i = count; i < imgArr.Length; i++)
                    {
                        imgArr[i].color = new Color(0.68f, 0.75f, 0.76f);
                    }
                    break;
                case 5:
                    // At the top tier every image is lit green, whatever the array length.
                    for (int i = 0; i < imgArr.Length; i++)
                    {
                        imgArr[i].color = new Color(0.55f, 0.78f, 0.29f);
                    }
                    break;
            }
        }
        /// <summary>
        /// Returns whole seconds elapsed on the local clock since the fixed reference moment built
        /// on the next line.
        /// </summary>
        public static int GetSecFrom2017()
        {
            System.DateTime start2017 = new System.DateTime(2017, 1, 1, 0, 0, 0, 0);
            // DateTime ticks are 100 nanoseconds, so dividing by 10000 gives milliseconds; for
            // example, one day is 864000000000 ticks, or 86400000 ms.
            long msSince2017 = (System.DateTime.Now.Ticks - start2017.Ticks) / 10000;
            // Milliseconds divided by 1000 gives seconds, so one day returns 86400; the int cast
            // holds up to 2147483647 seconds, about 68 years past the reference moment.
            return (int)(msSince2017 / 1000);

        }
        /// <summary>
        /// 随机生成棋子数值并设置棋子背景
        /// </summary>
        public static void AssignChessBg(Sprite[] chessbg, GameObject Chess)
        {
            // Range(1, 4) with int bounds yields 1, 2 or 3; the value is written to the tile text
            // first and then parsed back to choose the style.
            Chess.GetComponentInChildren<GUIText>().text = UnityEngine.Random.Range(1, 4).ToString();
            switch (int.Parse( Chess.GetComponentInChildren<GUIText>().text))
            {
                
                case 1:
                    Chess.GetComponentInChildren<GUIText>().color = new Color(0.29f, 0.52f, 0.7f);
                    // Values 1 and 2 share sprite index 11 and differ only in text colour, while
                    // value 3 uses sprite index 1 with white text.
                    Chess.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(chessbg, 11);
                    break;
                case 2:
                    Chess.GetComponentInChildren<GUIText>().color = new Color(0, 0, 0);
                    Chess.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(chessbg, 11);
                    break;
                case 3:
                    Chess.GetComponentInChildren<GUIText>().color = new Color(1f, 1f, 1f);
                    Chess.GetComponent<SpriteRenderer>().sprite = ResourcesManager.GetImageByFileName(chessbg, 1);
                    break;

            }
        }
        /// <summary>
        /// 返回主界面
        /// </summary>
        public static void ReturnMainPanel(string key, Text best, Text maxNum, Text playCount,int changeValue,string bestKey , string maxNumKey , string playCountKey)
        {
            // Runs only when the return flag for this mode is 1 and resets it to 0, so a second
            // call does nothing until the flag is set again.
            if (PlayerPrefs.GetInt(key) == 1)
            {
                changeValue = 0;
                PlayerPrefs.SetInt(key, changeValue);
                // Fills the three texts from string keys first; the matching switch case below
                // overwrites them with the int values, so these only stay when key matches none of
                // the three cases.
                AssignValueForString(bestKey, best);
                AssignValueForString(maxNumKey, maxNum);
                AssignValueForString(playCountKey, playCount);
                // The Chinese labels are used only when LanguageChoose equals ChineseSimple; every
                // other stored value, including a missing key read as 0, falls to the English
                // branch.
                if (PlayerPrefs.GetInt("LanguageChoose") == (int)LanguagesType.ChineseSimple)
                {
                    NewUIManagerOnStart.Instance.GameTitleCH.SetActive(true);
                    NewUIManagerOnStart.Instance.GameModeCH.SetActive(true);
                    NewUIManagerOnStart.Instance.MaxNumCH.SetActive(true);
                    NewUIManagerOnStart.Instance.PlayCountCH.SetActive(true);
                    NewUIManagerOnStart.Instance.PlayLanguage.text = "开始";
                    // In each case the mode's own selector image gets SaveColor[0] and the other
                    // two get SaveColor[1], so exactly one of the three is highlighted.
                    switch (key)
                    {
                        case "FromModel1ToStart":
                            NewUIManagerOnStart.Instance.GameModeName.text = "加一";
                            NewUIManagerOnStart.Instance.ChooseModelImg[0].color = NewUIManagerOnStart.Instance.SaveColor[0];
                            NewUIManagerOnStart.Instance.ChooseModelImg[1].color = NewUIManagerOnStart.Instance.SaveColor[1];
                            NewUIManagerOnStart.Instance.ChooseModelImg[2].color = NewUIManagerOnStart.Instance.SaveColor[1];
                            best.text = PlayerPrefs.GetInt(bestKey).ToString();
                            maxNum.text = PlayerPrefs.GetInt(maxNumKey).ToString();
                            playCount.text = PlayerPrefs.GetInt(playCountKey).ToString();
                            break;
                        case "FromModel2ToStart":
                            NewUIManagerOnStart.Instance.GameModeName.text = "配二";
                            NewUIManagerOnStart.Instance.ChooseModelImg[0].color = NewUIManagerOnStart.Instance.SaveColor[1];
                            NewUIManagerOnStart.Instance.ChooseModelImg[1].color = NewUIManagerOnStart.Instance.SaveColor[0];
                            NewUIManagerOnStart.Instance.ChooseModelImg[2].color = NewUIManagerOnStart.Instance.SaveColor[1];
                            best.text = PlayerPrefs.GetInt(bestKey).ToString();
                            maxNum.text = PlayerPrefs.GetInt(maxNumKey).ToString();
                            playCount.text = PlayerPrefs.GetInt(playCountKey).ToString();
                            break;
                        case "FromModel3ToStart":
                            NewUIManagerOnStart.Instance.GameModeName.text = "合三";
                            NewUIManagerOnStart.Instance.ChooseModelImg[0].color = NewUIManagerOnStart.Instance.SaveColor[1];
                            NewUIManagerOnStart.Instance.ChooseModelImg[1].color = NewUIManagerOnStart.Instance.SaveColor[1];
                            NewUIManagerOnStart.Instance.ChooseModelImg[2].color = NewUIManagerOnStart.Instance.SaveColor[0];
                            best.text = PlayerPrefs.GetInt(bestKey).ToString();
                            maxNum.text = PlayerPrefs.GetInt(maxNumKey).ToString();
                            playCount.text = PlayerPrefs.GetInt(playCountKey).ToString();
                            break;
                    }
                }
                else
                {
                    NewUIManagerOnStart.Instance.GameTitleEN.SetActive(true);
                    NewUIManagerOnStart.Instance.GameModeEN.SetActive(true);
                    NewUIManagerOnStart.Instance.MaxNumEN.SetActive(true);
                    NewUIManagerOnStart.Instance.PlayCountEN.SetActive(true);
                    NewUIManagerOnStart.Instance.PlayLanguage.text = "Play";
                    switch (key)
                    {
                        case "FromModel1ToStart":
                            NewUIManagerOnStart.Instance.GameModeName.text = "Plus One";
                            NewUIManagerOnStart.Instance.ChooseModelImg[0].color = NewUIManagerOnStart.Instance.SaveColor[0];
                            NewUIManagerOnStart.Instance.ChooseModelImg[1].color = NewUIManagerOnStart.Instance.SaveColor[1];
                            NewUIManagerOnStart.Instance.ChooseModelImg[2].color = NewUIManagerOnStart.Instance.SaveColor[1];
                            best.text = PlayerPrefs.GetInt(bestKey).ToString();
                            maxNum.text = PlayerPrefs.GetInt(maxNumKey).ToString();
                            playCount.text = PlayerPrefs.GetInt(playCountKey).ToString();
                            break;
                        case "FromModel2ToStart":
                            NewUIManagerOnStart.Instance.GameModeName.text = "Match Two";
                            NewUIManagerOnStart.Instance.ChooseModelImg[0].color = NewUIManagerOnStart.Instance.SaveColor[1];
                            NewUIManagerOnStart.Instance.ChooseModelImg[1].color = NewUIManagerOnStart.Instance.SaveColor[0];
                            NewUIManagerOnStart.Instance.ChooseModelImg[2].color = NewUIManagerOnStart.Instance.SaveColor[1];
                            best.text = PlayerPrefs.GetInt(bestKey).ToString();
                            maxNum.text = PlayerPrefs.GetInt(maxNumKey).ToString();
                            playCount.text = PlayerPrefs.GetInt(playCountKey).ToString();
                            break;
                        case "FromModel3ToStart":
                            NewUIManagerOnStart.Instance.GameModeName.text = "Add Three";
                            NewUIManagerOnStart.Instance.ChooseModelImg[0].color = NewUIManagerOnStart.Instance.SaveColor[1];
                            NewUIManagerOnStart.Instance.ChooseModelImg[1].color = NewUIManagerOnStart.Instance.SaveColor[1];
                            NewUIManagerOnStart.Instance.ChooseModelImg[2].color = NewUIManagerOnStart.Instance.SaveColor[0];
                            best.text = PlayerPrefs.GetInt(bestKey).ToString();
                            maxNum.text = PlayerPrefs.GetInt(maxNumKey).ToString();
                            playCount.text = PlayerPrefs.GetInt(playCountKey).ToString();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Picks which of the two given values comes next by counting occupied tiles showing 1 and
        /// 2, nudging toward whichever value is fewer.
        /// </summary>
        public static int returnValue(GameObject[] arr, int return1value, int return2value)
        {
            int onesCount = 0;
            int twosCount = 0;
            for (int i = 0; i < arr.Length; i++)
            {
                // Tiles with no sprite count as empty and are skipped, whatever their text says.
                if (arr[i].GetComponent<SpriteRenderer>().sprite != null)
                {
                     if (int.Parse(arr[i].GetComponentInChildren<GUIText>().text) == 1)
                    {
                       onesCount++;
                    }
                     else if (int.Parse(arr[i].GetComponentInChildren<GUIText>().text) == 2)
                     {
                         twosCount++;
                     }     
                }
            }
            // For example, 7 ones and 2 twos give a lead of 5, so the less common value
            // return2value is always returned.
            if (onesCount > twosCount)
            {
                int lead = onesCount - twosCount;
                if (lead >= 5)
                {
                    return return2value;
                }
                else
                {
                    // Range(0, 100) gives 0 to 99, so roll < 33 is true 33 times in 100.
                    int roll = UnityEngine.Random.Range(0, 100);
                    if (roll >= 0 && roll < 33)
                    {
                        return return1value;
                    }
                    else
                    {
                        // With a smaller lead the fewer value still wins 67 times in 100, so the
                        // board drifts back toward balance.
                        return return2value;
                    }
                }
            }
            else if (onesCount < twosCount)
            {
                // Mirror of the branch above with the roles of the two values swapped.
                int lead = twosCount - onesCount;
                if (lead >= 5)
                {
                    return return1value;
                }
                else
                {
                    int roll = UnityEngine.Random.Range(0, 100);
                    if (roll >= 0 && roll < 33)
                    {
                        return return2value;
                    }
                    else
                    {
                        return return1value;
                    }
                }
            }
            else
            {
                // An equal count, including an empty board, always gives return1value.
                return return1value;
            }
        }
        /// <summary>
        /// GUIText字号检测
        /// </summary>
        public static void LimitGUIFontsize(GameObject Addobj, int fontsize)
        {
            // Shrinks the base size by digit count so long numbers fit the tile; for example, base
            // 80 with 12345 gives (int)(80 * 0.7) = 56.
            int a = int.Parse( Addobj.GetComponentInChildren<GUIText>().text);
            if (a >= 0 && a <= 999)
            {
                Addobj.GetComponentInChildren<GUIText>().fontSize = fontsize;
            }
            else if (a >= 1000 && a <= 9999)
            {
                float f = fontsize * 0.8f;
                Addobj.GetComponentInChildren<GUIText>().fontSize = (int)f;
            }
            else if (a >= 10000 && a <= 99999)
            {
                float f = fontsize * 0.7f;
                Addobj.GetComponentInChildren<GUIText>().fontSize = (int)f;
            }
            else if (a >= 100000 && a <= 999999)
            {
                float f = fontsize * 0.6f;
                Addobj.GetComponentInChildren<GUIText>().fontSize = (int)f;
            }
            else
            {
                // Seven or more digits and any negative value fall here and get half the base
                // size.
                float f = fontsize * 0.5f;
                Addobj.GetComponentInChildren<GUIText>().fontSize = (int)f;
            }
        }
        /// <summary>
        /// Text字号检测
        /// </summary>
        public static void LimitUIFontsize(Text DisplayTxt, int fontsize)
        {
            // Uses wider bands than the GUIText version; for example, base 80 with 150000 gives
            // (int)(80 * 0.8) = 64, and up to 9999 keeps the base size.
            int a = int.Parse(DisplayTxt.text);
            if (a >= 0 && a <= 9999)
            {
                DisplayTxt.fontSize = fontsize;
            }
            else if (a >= 10000 && a <= 99999)
            {
                float f = fontsize * 0.9f;
                DisplayTxt.fontSize = (int)f;
            }
            else if (a >= 100000 && a <= 999999)
            {
                float f = fontsize * 0.8f;
                DisplayTxt.fontSize = (int)f;
            }
            else
            {
                float f = fontsize * 0.6f;
                DisplayTxt.fontSize = (int)f;
            }
        }
        /// <summary>
        /// 保存地图数据结束游戏
        /// </summary>
        public static void SavingMap(GameObject[] Arr, Text scoreTxt, Text bestscoreTxt,int currScore,int bestScore,int savenum,string currscoreKey,string bestscoreKey,string maxnumKey)
        {
            // The best-score text is raised first so that the stored best compared further down
            // already includes this round's score.
            if (int.Parse(scoreTxt.text) > int.Parse(bestscoreTxt.text))
            {
                bestscoreTxt.text = scoreTxt.text;
            }
            // Stays 0 when no tile has a sprite, so an empty board stores 0 as the largest tile on
            // a first save.
            int maxPieceValue = 0;
            for (int i = 0; i < Arr.Length; i++)
            {
                if ((Arr[i].GetComponent<SpriteRenderer>().sprite != null))
                {
                    if (int.Parse(Arr[i].GetComponentInChildren<GUIText>().text) > maxPieceValue)
                    {
                        maxPieceValue = int.Parse(Arr[i].GetComponentInChildren<GUIText>().text);
                    }
                }
            }
            // Each of the three stored values is written when its key is missing or the new value
            // is larger, so saved scores and the largest tile never go down.
            if (!PlayerPrefs.HasKey(currscoreKey))
            {
                currScore = int.Parse(scoreTxt.text);
                PlayerPrefs.SetInt(currscoreKey, currScore);
            }
            else
            {
                if (int.Parse(scoreTxt.text) > PlayerPrefs.GetInt(currscoreKey))
                {
                    currScore = int.Parse(scoreTxt.text);
                    PlayerPrefs.SetInt(currscoreKey, currScore);
                }
            }

            if (!PlayerPrefs.HasKey(bestscoreKey))
            {
                bestScore = int.Parse( bestscoreTxt.text);
                PlayerPrefs.SetInt( bestscoreKey, bestScore);
            }
            else
            {
                if (int.Parse(bestscoreTxt.text) > PlayerPrefs.GetInt(bestscoreKey))
                {
                    bestScore = int.Parse(bestscoreTxt.text);
                    PlayerPrefs.SetInt( bestscoreKey, bestScore);
                }
            }


            if (!PlayerPrefs.HasKey(maxnumKey))
            {
                savenum = maxPieceValue;
                PlayerPrefs.SetInt(maxnumKey, savenum);
            }
            else
            {
                if (maxPieceValue>PlayerPrefs.GetInt(maxnumKey))
                {
                    savenum = maxPieceValue;
                    PlayerPrefs.SetInt(maxnumKey, savenum);
                }
            }

        }
        /// <summary>
        /// 加载地图 数据
        /// </summary>
        public static void LoadingMap (Text scoreTxt, Text bestscoreTxt,string scoreKey,string bestscoreKey)
        {
            // Missing keys show as "0" through AssignValueForInt.
            ScriptHelper.AssignValueForInt(scoreKey,scoreTxt);
            ScriptHelper.AssignValueForInt(bestscoreKey,bestscoreTxt);
        }
        /// <summary>
        /// 改变GUI字体大小
        /// </summary>
        public static void ChangeFontsize(GameObject clone)
        {
            // Resets a tile's GUIText to a fixed size of 80, whatever its value.
            clone.GetComponentInChildren<GUIText>().fontSize = 80;
        }
        /// <summary>
        /// 结束游戏保存地图数据
        /// </summary>
        public static void OverSavingMap(string death,int score,int bestscore,GameObject[] Arr,Text scoreTxt,string scoreKey,string BestscoreKey)
        {
            // Marks this mode as ended; CheckDeath later puts the flag back to 0.
            PlayerPrefs.SetInt(death, 1);
            int boardSum = 0;
            //遍历root下的棋盘格  全部加起来
            score = 0;

            // Adds the number of every tile in the array, with no check on its sprite, so each
            // tile's text must parse as an int.
            for (int i = 0; i < Arr.Length; i++)
            {
                boardSum += int.Parse(Arr[i].GetComponentInChildren<GUIText>().text);
            }
            // For example, tiles showing 3, 5 and 0 with a score text of 20 give 8 + 20 = 28,
            // which is stored under scoreKey.
            score = boardSum;
            //棋盘格上的分数加上UIscore上面的分数   作为界面的分数输出
            score += int.Parse(scoreTxt.text);
            //保存分数
            PlayerPrefs.SetInt(scoreKey, score);

            // The best is set on the first save and afterwards only when the new total beats it.
            if (!PlayerPrefs.HasKey(BestscoreKey))
            {
                bestscore = PlayerPrefs.GetInt(scoreKey);
                PlayerPrefs.SetInt(BestscoreKey, bestscore);
                Debug.Log("finally Currscore is  : " + score);
                Debug.Log("finally BestSCore is : " + bestscore);
            }
            else
            {
                if (PlayerPrefs.GetInt(scoreKey) > PlayerPrefs.GetInt(BestscoreKey))
                {
                    bestscore = PlayerPrefs.GetInt(scoreKey);
                    PlayerPrefs.SetInt(BestscoreKey, bestscore);
                }
            }
        }
        /// <summary>
        /// 检测 死亡状态 重置为0
        /// </summary>
        public static void CheckDeath(string death1Key,string death2Key,int death1,int death2)
        {
            // Only flags stored as 1 are reset; a missing key or any other value is left alone.
            if (PlayerPrefs.HasKey (death1Key)&&PlayerPrefs.GetInt(death1Key)==1)
            {
                death1 = 0;
                PlayerPrefs.SetInt (death1Key, death1);
            }
            if (PlayerPrefs.HasKey (death2Key)&&PlayerPrefs.GetInt(death2Key)==1) 
            {
                death2 = 0;
                PlayerPrefs.SetInt(death2Key,death2);
            }
        }
        /// <summary>
        /// 动画结束后 有一定概率出现广告
        /// </summary>
        public static void Banner1()
        {
            // Range(0, 50) gives 0 to 49, and 0 to 24 is 25 of those 50, so an interstitial shows
            // half the time.
            int roll = Random.Range(0, 50);
            if (roll>=0&&roll<=24)
            {
                AdsManager.instance.ShowADInter();
            }
        }
        /// <summary>
        /// 写分后 有一定概率出现广告
        /// </summary>
        public static void Banner2()
        {
            // Here the range is 0 to 99, so the same 0 to 24 window gives a 25 in 100 chance.
            int roll = Random.Range(0, 100);
            if (roll >= 0 && roll <= 24)
            {
                AdsManager.instance.ShowADInter();
            }
        }
        /// <summary>
        /// 按到声音按钮  背景音乐改变，修改UI
        /// </summary>
        public static void PressSoundBtn(UnityEngine.UI.Button Soundbtn,Sprite[] UIArr, GameObject btnManager, GameObject managerObject,GameObject EffectAudio)
        {
            // Decides by comparing the button sprite with the sprite loaded from the sound-on
            // path; any other sprite counts as off, so the press turns sound on.
            if (Soundbtn.GetComponent<Image>().sprite==Resources.Load<Sprite>("Sprites/icon/soundon"))
            {
                Soundbtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/icon/soundoff");
                CtrlAudio.instance.SoundOff();
                Soundbtn.GetComponent<AudioSource>().enabled = false;
                btnManager.GetComponent<AudioSource>().enabled = false;
                managerObject.GetComponent<AudioSource>().enabled = false;
                EffectAudio.GetComponentInChildren<AudioSource>().enabled = false;
                // Stores 1 for off and 2 for on under "Sound", which EnterModeSound reads when a
                // mode opens.
                GlobalParameter.Instance.CheckSoundOff = 1;
                PlayerPrefs.SetInt("Sound", GlobalParameter.Instance.CheckSoundOff);
            }
            else
            {
                Soundbtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/icon/soundon");
                CtrlAudio.instance.SoundOn();
                Soundbtn.GetComponent<AudioSource>().enabled = true;
                btnManager.GetComponent<AudioSource>().enabled = true;
                managerObject.GetComponent<AudioSource>().enabled = true;
                EffectAudio.GetComponentInChildren<AudioSource>().enabled = true;
                GlobalParameter.Instance.CheckSoundOff =  2;
                PlayerPrefs.SetInt("Sound", GlobalParameter.Instance.CheckSoundOff);
            }
        }
        /// <summary>
        /// 进入不同模式检测声音状态 用来改变 声音按钮的image
        /// </summary>
        public static void EnterModeSound(UnityEngine.UI.Button Soundbtn, Sprite[] UIArr, GameObject btnManager, GameObject managerObject, GameObject EffectAudio)
        {
            // A "Sound" value other than 1 or 2, such as 0 when never saved, leaves the button and
            // audio sources as they are.
            if (PlayerPrefs.GetInt("Sound") == 1) 
            {
                Soundbtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/icon/soundoff");
                CtrlAudio.instance.SoundOff();
                Soundbtn.GetComponent<AudioSource>().enabled = false;
                btnManager.GetComponent<AudioSource>().enabled = false;
                managerObject.GetComponent<AudioSource>().enabled = false;
                EffectAudio.GetComponentInChildren<AudioSource>().enabled = false;
            }
            else if(PlayerPrefs.GetInt("Sound") == 2)
            {
                Soundbtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/icon/soundon");
                CtrlAudio.instance.SoundOn();
                Soundbtn.GetComponent<AudioSource>().enabled = true;
                btnManager.GetComponent<AudioSource>().enabled = true;
                managerObject.GetComponent<AudioSource>().enabled = true;
                EffectAudio.GetComponentInChildren<AudioSource>().enabled = true;
            }
        }
        /// <summary>
        /// 颜色相同缓存棋盘背景图片
        /// </summary>
        public static void LoadingSpriteArr(ref Sprite[] TeachArr,ref Sprite[] ChessBG,ref Sprite[] UIArr)
        {
            // Only ChessBG is replaced with every sprite in the chess atlas; the TeachArr and
            // UIArr references are left as passed in.
            ChessBG = Resources.LoadAll<Sprite>("Sprites/MyAtlas/ChessAtlas");
 
        }
        /// <summary>
        /// 进入模式语言切换
        /// </summary>
        public static void EnterModeLanguage(Text ModeCH,Text ModeEN,Text BestLanguage,Text ScoreLanguage,Text ReStartTxt,Text ReturnStartTxt,Text ReStartPanelTxt,Text FreePanelBuyPropTxt,ref string countPrefix,Image Teach1,Image Teach2,int TeachArr1,int TeachArr2,int TeachArr3,int TeachArr4,Sprite[] TeachArr,string SpritePath1,string SpritePath2,string SpritePath3,string SpritePath4)
        {
            // Any stored language other than ChineseSimple shows the English text, price and
            // tutorial images.
            if (PlayerPrefs.GetInt("LanguageChoose")==(int)LanguagesType.ChineseSimple)
            {
                ModeCH.gameObject.SetActive(true);
                BestLanguage.text = "最佳";
                ScoreLanguage.text = "得分";
                ReStartTxt.text = "重新开始";
                FreePanelBuyPropTxt.text = "￥6.00";
                ReturnStartTxt.text = "返回主页";
                ReStartPanelTxt.text = "确定重新开始吗？";
                // PressToolBtn puts countPrefix before the remaining-count text.
                countPrefix = "使用此道具剩余次数 :";
                // Chinese uses tutorial paths 1 and 2, and the English branch uses paths 3 and 4.
                Teach1.sprite = Resources.Load<Sprite>(SpritePath1);
                Teach2.sprite = Resources.Load<Sprite>(SpritePath2);
            }
            else
            {
                ModeEN.gameObject.SetActive(true);
                BestLanguage.text = "Best";
                ScoreLanguage.text = "Score";
                ReStartTxt.text = "Restart";
                ReturnStartTxt.text = "Return";
                FreePanelBuyPropTxt.text = "$0.99";
                ReStartPanelTxt.text = "Are you sure to restart?";
                countPrefix = "Times Left for this item:";
                Teach1.sprite = Resources.Load<Sprite>(SpritePath3);
                Teach2.sprite = Resources.Load<Sprite>(SpritePath4);
            }
        }
        /// <summary>
        /// 按到道具按钮的通用方法
        /// </summary>
        public static void PressToolBtn(bool modepress, string countKey,GameObject ToolPanel,Image ToolOnToolPanel,string ToolPath1,string ToolPath2,Sprite[] UIArr,int UIArrIndex,GameObject PlayingBG,GameObject GameRoot,Text ShowtoolTxt,ref string countPrefix,string countText,AudioSource sourceAudio,string AudioClipPath,GameObject FreePanel,Image ToolOnFreePanel1,Image ToolOnFreePanel2,ref int checktool,int checktoolvalue)
        {
            // Does nothing when modepress is false; otherwise it opens one of two panels and hides
            // the board either way.
            if (modepress)
            {
                // A missing count key reads as 0, so the purchase panel opens instead of the tool
                // panel.
                if (PlayerPrefs.GetInt(countKey) > 0)
                {
                    ToolPanel.SetActive(true);
                    ToolOnToolPanel.GetComponent<Image>().sprite = Resources.Load<Sprite>(ToolPath1);
                    HideGameObject(PlayingBG, GameRoot);
                    // Shows the prefix chosen by EnterModeLanguage followed by the count text
                    // passed in.
                    ShowtoolTxt.text = countPrefix + countText;
                    sourceAudio.clip = Resources.Load<AudioClip>(AudioClipPath);
                    // checktool gets the same value on both branches, so the caller knows which
                    // tool was pressed whether or not any are left.
                    checktool = checktoolvalue;
                }
                else
                {
                    FreePanel.SetActive(true);
                    ScriptHelper.HideGameObject(PlayingBG, GameRoot);
                    // Both images on the purchase panel get the same sprite from ToolPath2.
                    ToolOnFreePanel1.GetComponent<Image>().sprite = Resources.Load<Sprite>(ToolPath2);
                    ToolOnFreePanel2.GetComponent<Image>().sprite = Resources.Load<Sprite>(ToolPath2);
                    checktool = checktoolvalue;
                }
            }
            else
            {
                return;
            }
        }
        /// <summary>
        /// 使用道具时 关闭游戏棋盘可碰撞棋子可滑动状态
        /// </summary>
        public static void HideGameObject(GameObject PlayingBG,GameObject GameRoot)
        {
            // Chooses the controller type by the active scene name; a scene other than Model1,
            // Model2 or Model3 leaves everything unchanged.
            switch (SceneManager.GetActiveScene().name)
			{
			case "Model1":
				// Turning off the collider and the mode's controller stops board input while a
				// panel is open, and GameRoot is then hidden.
				if (PlayingBG.GetComponent<BoxCollider2D>().enabled)
				{
					PlayingBG.GetComponent<BoxCollider2D>().enabled = false;
				}
				if (PlayingBG.GetComponent<CtrlManager1>().enabled)
				{
					PlayingBG.GetComponent<CtrlManager1>().enabled = false;
				}
				GameRoot.SetActive(false);
				break;
			case "Model2":
				if (PlayingBG.GetComponent<BoxCollider2D>().enabled)
				{
					PlayingBG.GetComponent<BoxCollider2D>().enabled = false;
				}
				if (PlayingBG.GetComponent<CtrlManager2>().enabled)
				{
					PlayingBG.GetComponent<CtrlManager2>().enabled = false;
				}
				GameRoot.SetActive(false);
				break;
			case "Model3":
				if (PlayingBG.GetComponent<BoxCollider2D>().enabled)
				{
					PlayingBG.GetComponent<BoxCollider2D>().enabled = false;
				}
				if (PlayingBG.GetComponent<CtrlManager3>().enabled)
				{
					PlayingBG.GetComponent<CtrlManager3>().enabled = false;
				}
				GameRoot.SetActive(false);
				break;
			}
		}
	}
	 
 
}
