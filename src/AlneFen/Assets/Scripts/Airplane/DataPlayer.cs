/*
 * Moves player progress between PlayerPrefs and memory. LoadData reads points, level, lives, coins
 * and status into the public fields, and WriteData saves the game manager's current points, level,
 * lives, coins and diamond count. The two are not symmetric: status is only read here and the
 * diamond count is only written.
 */
using UnityEngine;


    public class DataPlayer : PersistentSingleton<DataPlayer>
    {
        public int point, lifes,coin;
        public string level;
        public int status;
     

        // Use this for initialization
        void Start()
        {
           
        }

        void Update()
        {
			
        }

        public void LoadData()
        {
            point = PlayerPrefs.GetInt("PointPlaying");
            level = PlayerPrefs.GetString("Level");
            lifes = PlayerPrefs.GetInt("Lifes");
            coin = PlayerPrefs.GetInt("Coin");
            status = PlayerPrefs.GetInt("StatusPlayer");
        }


        public void WriteData()
        {
            PlayerPrefs.SetInt("PointPlaying", GameManager.Instance.Points);
            PlayerPrefs.SetString("Level", GameManager.Instance.Level);
            PlayerPrefs.SetInt("Lifes", GameManager.Instance.Lifes);
            PlayerPrefs.SetInt("Coin", GameManager.Instance.Coin);
            PlayerPrefs.SetInt("NumberDiamond", GameManager.Instance.numberDiamond);
        }

       
    }
