/*
 * Keeps one player's lasting progress (best score, coins for each league, games played, audio
 * flags, rating flag and ad-free timing) and saves it as one XML element string under the
 * PlayerPrefs key "MainUserXML". The nested UserGameState loads itself in its constructor.
 * SetGameOverStatistic and NoAdsVideoIsWatch each change fields and then rewrite the whole record
 * through FormXmlstring and SaveToPlayerPrefs. The outer MonoBehaviour has empty Start and Update
 * methods and only encloses that class.
 */
using System;
using System.Xml;
using System.Text;
using UnityEngine;

public class GameState : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public class UserGameState
    {
        public string msUserName;

        /// <summary>
        /// Best score. It is replaced only when SetGameOverStatistic receives a nonzero value.
        /// </summary>
        public float mEasy_Game_Score;
        /// <summary>
        /// Coins are kept separately for each GameLevel, and the current level decides which total
        /// a finished game adds to.
        /// </summary>
        public float mCoins_white;
        public float mCoins_blue;
        public float mCoins_purple;

        public int mTotalGamesDone;

        /// <summary>
        /// UTC time when ads were last switched off. Until it is set, it holds DateTime.MinValue,
        /// so IsAds sees a very large gap and returns true.
        /// </summary>
        public DateTime mTimeAdsOff;
        /// <summary>
        /// Count of ad-off videos watched toward TatalVideoNoAdsCount. It goes back to 0 when that
        /// count is reached.
        /// </summary>
        public int mNoAdsVideo;

        public bool mMusicOn;
        public bool mSoundOn;

        public bool IsRatedGame;


        /// <summary>
        /// Loading runs at construction, so a new instance starts with the saved record or with the
        /// defaults.
        /// </summary>
        public UserGameState() { LoadFromPlayerPrefs();}

        /// <summary>
        /// A newEasy_Game_Score of 0 means no new record. A nonzero value becomes the best score,
        /// sets IsNewRecord and is sent to Highscores as an int: for example 152.6 is rounded by
        /// Convert.ToInt32 to 153.
        /// </summary>
        public void SetGameOverStatistic(float addCoins, float newEasy_Game_Score)
        {
            if (newEasy_Game_Score != 0)
            {
                mEasy_Game_Score = newEasy_Game_Score;
                GlobalSceneSettings.IsNewRecord = true;
                Highscores.AddNewHighscore(msUserName, Convert.ToInt32(newEasy_Game_Score));
            }

            // Coins go to the league being played. The default branch leaves all three totals
            // unchanged.
            switch (GlobalGameSettings.CurentGameLevel)
            {
                case GlobalGameSettings.GameLevel.white:
                    mCoins_white += addCoins;
                    break;
                case GlobalGameSettings.GameLevel.blue:
                    mCoins_blue += addCoins;
                    break;
                case GlobalGameSettings.GameLevel.purple:
                    mCoins_purple += addCoins;
                    break;
                default:
                    break;
            }
            // Counts the game and saves the whole record, so each game over writes PlayerPrefs
            // once.
            mTotalGamesDone++;
            SaveToPlayerPrefs();
        }

        /// <summary>
        /// Builds one tab-indented &lt;user&gt; element that holds every field as an attribute,
        /// using each value's default ToString text. LoadFromPlayerPrefs reads those same attribute
        /// names back.
        /// </summary>
        public string FormXmlstring()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            settings.IndentChars = "\t";
            StringBuilder sw = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(sw, settings);

            writer.WriteStartElement("user");
            writer.WriteAttributeString("name", msUserName);      // Имя 
            writer.WriteAttributeString("Easy_Game_Score", mEasy_Game_Score.ToString()); // лучший счет
            writer.WriteAttributeString("mCoins_white", mCoins_white.ToString()); // коины
            writer.WriteAttributeString("mCoins_blue", mCoins_blue.ToString()); // коины
            writer.WriteAttributeString("mCoins_purple", mCoins_purple.ToString()); // коины
            writer.WriteAttributeString("TotalGamesDone", mTotalGamesDone.ToString()); // всего было игр
            writer.WriteAttributeString("MusicOn", mMusicOn.ToString()); // Флаг - включить музыку
            writer.WriteAttributeString("SoundOn", mSoundOn.ToString()); // Флаг - включить звук
            writer.WriteAttributeString("IsRatedGame", IsRatedGame.ToString()); // Флаг - игра оценена
            writer.WriteAttributeString("mNoAdsVideo", mNoAdsVideo.ToString());
            writer.WriteAttributeString("mTimeAdsOff", mTimeAdsOff.ToString());
            writer.WriteEndElement();
            // Closing the writer flushes the pending output into the StringBuilder before it is
            // read.
            writer.Close();
            return sw.ToString();
        }

        public void SaveToPlayerPrefs()
        {
            string strVal = FormXmlstring();
            // Overwrites the whole saved record under the single key.
            PlayerPrefs.SetString("MainUserXML", strVal);
        }

        /// <summary>
        /// Если не существует настроек, то инициализирует настройки по умолчанию
        /// </summary>
        public void LoadFromPlayerPrefs()
        {
            // GetString returns an empty string when the key is absent, which picks the defaults
            // branch.
            string strVal = PlayerPrefs.GetString("MainUserXML");
            if (!string.IsNullOrEmpty(strVal))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strVal);
                // The name and Easy_Game_Score attributes are read without a null check, so a
                // stored record needs them. Each other attribute is optional, and when it is
                // missing the field keeps its current value.
                msUserName = (doc.DocumentElement.Attributes["name"].Value);
                mEasy_Game_Score = Convert.ToSingle(doc.DocumentElement.Attributes["Easy_Game_Score"].Value);
                if (doc.DocumentElement.Attributes["mCoins_white"] != null)
                    mCoins_white = Convert.ToSingle(doc.DocumentElement.Attributes["mCoins_white"].Value);
                if (doc.DocumentElement.Attributes["mCoins_blue"] != null)
                    mCoins_blue = Convert.ToSingle(doc.DocumentElement.Attributes["mCoins_blue"].Value);
                if (doc.DocumentElement.Attributes["mCoins_purple"] != null)
                    mCoins_purple = Convert.ToSingle(doc.DocumentElement.Attributes["mCoins_purple"].Value);

                if (doc.DocumentElement.Attributes["TotalGamesDone"] != null)
                    mTotalGamesDone = Convert.ToInt32(doc.DocumentElement.Attributes["TotalGamesDone"].Value);
                if (doc.DocumentElement.Attributes["MusicOn"] != null)
                    mMusicOn = Convert.ToBoolean(doc.DocumentElement.Attributes["MusicOn"].Value);
                if (doc.DocumentElement.Attributes["SoundOn"] != null)
                    mSoundOn = Convert.ToBoolean(doc.DocumentElement.Attributes["SoundOn"].Value);
                if (doc.DocumentElement.Attributes["IsRatedGame"] != null)
                    IsRatedGame = Convert.ToBoolean(doc.DocumentElement.Attributes["IsRatedGame"].Value);

                if (doc.DocumentElement.Attributes["mNoAdsVideo"] != null)
                    mNoAdsVideo = Convert.ToInt32(doc.DocumentElement.Attributes["mNoAdsVideo"].Value);
                if (doc.DocumentElement.Attributes["mTimeAdsOff"] != null)
                    mTimeAdsOff = Convert.ToDateTime(doc.DocumentElement.Attributes["mTimeAdsOff"].Value);
            }
            else
            {
                //Defaults settings
                mEasy_Game_Score = 0;
                // IsRatedGame and mTimeAdsOff are not set here and keep their field defaults
                // (false and DateTime.MinValue).
                mCoins_white = 0;
                mCoins_blue = 0;
                mCoins_purple = 0;
                mTotalGamesDone = 0;
                mMusicOn = true;
                mSoundOn = true;
                mNoAdsVideo = 0;
                msUserName = "Player";
            }
        }

        public void NoAdsVideoIsWatch()
        {
            // Each watched video adds one. With a threshold of 3, the first two watches leave the
            // counter at 1 and 2, and the third resets it to 0 and starts the ad-free window now.
            // The record is saved after every watch.
            mNoAdsVideo++;
            if (mNoAdsVideo >= GlobalGameSettings.TatalVideoNoAdsCount)
            {
                mNoAdsVideo = 0;
                mTimeAdsOff = System.DateTime.UtcNow;
            }
            SaveToPlayerPrefs();
        }
        public bool IsAds()
        {
            // Ads show once more than NoAdsHours have passed since mTimeAdsOff. With 2 hours, a
            // stamp 90 minutes old gives 1.5, so the result is false.
            DateTime timeNow = System.DateTime.UtcNow;
            TimeSpan span = timeNow - mTimeAdsOff;
            double hours = span.TotalHours;
            return hours > GlobalGameSettings.NoAdsHours;
        }
    } // UserGameState
}
