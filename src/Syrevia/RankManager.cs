/*
 * Shows a leaderboard with three tabs: richest, most games won and most games played, all read
 * from one JSON payload. SetInfo parses the payload into _data and Tab_Change switches the tab.
 * Both then start LoadRank, which fills up to ten RankEntity rows under goContentScroll and the
 * player's own row from _data, so SetInfo must run before any tab change. The back button may
 * grant a one-time cash bonus, then reloads HomeManager and moves the home and rank panels.
 */
using SimpleJSON;
using System;
using System.Collections;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Syrevia
{
    public class RankManager : MonoBehaviour
    {
        public GameObject goHome;
        public GameObject goRank;
        public GameObject goSetting;
        public Button[] btnHeaderTabs;
        public GameObject goContentScroll;
        public RankEntity userRank;

        /// <summary>
        /// Index into btnHeaderTabs and the tab number LoadRank switches on: 0 rich, 1 won, 2
        /// played.
        /// </summary>
        int _selectedTab = 0;
        /// <summary>
        /// Last payload parsed by SetInfo; null until then.
        /// </summary>
        JSONNode _data;

        public void btnBack_OnClick()
        {
            goSetting.GetComponent<SettingManager>().SoundPlay(Audios.AUDIO_BUTTON_CLICK);
            // The bonus is paid here once either the avatar or the name is non-empty, then the
            // flag is cleared so it cannot repeat.
            if (SettingData.IsFirstChangeInfo)
            {
                if (SettingData.UserAvatar.Length > 0 || SettingData.UserName.Length > 0)
                {
                    SettingData.UserCash += 100000;
                    SettingData.IsFirstChangeInfo = false;
                }
            }
            goHome.GetComponent<HomeManager>().Load();
            StartCoroutine(Commons.MoveObjectToPos(goHome, goHome.transform.position, Vector3.one, 0.3f));
            StartCoroutine(Commons.MoveObjectToPos(goRank, goRank.transform.position, new Vector3(0, 1, 1), 0.3f));
        }

        public void Tab_Change(int tab)
        {
            goSetting.GetComponent<SettingManager>().SoundPlay(Audios.AUDIO_BUTTON_CLICK);
            // Child 0 is the chosen look and child 1 the plain one; the old tab is reset before
            // _selectedTab changes, otherwise it would keep its chosen look.
            btnHeaderTabs[_selectedTab].transform.GetChild(0).gameObject.SetActive(false);
            btnHeaderTabs[_selectedTab].transform.GetChild(1).gameObject.SetActive(true);

            _selectedTab = tab;
            btnHeaderTabs[_selectedTab].transform.GetChild(0).gameObject.SetActive(true);
            btnHeaderTabs[_selectedTab].transform.GetChild(1).gameObject.SetActive(false);

            StartCoroutine(LoadRank(_selectedTab));
        }

        public void SetInfo(string data)
        {
            _data = JSON.Parse(data);
            StartCoroutine(LoadRank(_selectedTab));
        }

        IEnumerator LoadRank(int tab)
        {
            JSONArray topData = new JSONArray();

            // Any other tab number leaves topData empty, so every row is cleared and the player's
            // row is left as it was.
            if (tab == 0) topData = _data["topRich"].AsArray;
            else if (tab == 1) topData = _data["topWon"].AsArray;
            else if (tab == 2) topData = _data["topPlayed"].AsArray;

            // Caps at ten rows: with 14 entries rows 0 to 9 are filled, with 6 entries rows 0 to 5
            // are, and the next loop clears rows 6 to 9.
            for (int i = 0; i < (topData.Count > 10 ? 10 : topData.Count); i++)
            {
                RankEntity entity = goContentScroll.transform.GetChild(i).GetComponent<RankEntity>();

                // Names arrive as Base64 of UTF-8 bytes.
                var nameBytes = Convert.FromBase64String(topData[i]["name"].Value);
                string name = Encoding.UTF8.GetString(nameBytes);

                if (tab == 0) entity.SetInfo(name, topData[i]["cash"].AsFloat);
                else if (tab == 1) entity.SetInfo(name, topData[i]["wonGames"].AsInt);
                else if (tab == 2) entity.SetInfo(name, topData[i]["playedGames"].AsInt);
            }
            for (int i = topData.Count; i < 10; i++)
            {
                RankEntity entity = goContentScroll.transform.GetChild(i).GetComponent<RankEntity>();
                entity.Clear();
            }
            var selfNameArr = Convert.FromBase64String(_data["self"]["name"].Value);
            string selfName = Encoding.UTF8.GetString(selfNameArr);
            if (tab == 0)
            {
                userRank.SetInfo(selfName, _data["self"]["cash"].AsFloat);
                userRank.SetRank(_data["self"]["rank"]["rich"].AsInt);
            }
            else if (tab == 1)
            {
                userRank.SetInfo(selfName, _data["self"]["wonGames"].AsInt);
                userRank.SetRank(_data["self"]["rank"]["won"].AsInt);
            }
            else if (tab == 2)
            {
                userRank.SetInfo(selfName, _data["self"]["playedGames"].AsInt);
                userRank.SetRank(_data["self"]["rank"]["played"].AsInt);
            }
            // The scroll position is reset one frame after the rows are filled.
            yield return null;
            goContentScroll.transform.parent.GetComponent<ScrollRect>().ScrollToTop();
        }

        void LoadUserRank()
        {

        }
    }
}
