/*
 * Runs one card-game table in a Unity scene: it seats two or four players, deals 52 cards numbered
 * 9 to 60, and passes turns between the user at seat 0 and bots at the other seats. It checks each
 * throw against the last one and settles money and experience. It can also save a hand in progress
 * and restore it. A card's value is ceil(card / 4), so 9–12 share value 3 and 57–60 share value
 * 15, while comparisons within a value use the raw card number. A hand starts with PlayerReady and
 * GameStart. After that, each turn ends in _ThrowCard or _BoLuot, which call NextPlayer and, when
 * a round closes, ClearTurn, and then either prompt the user or call BotAutoDanhBai. XepCacBo is
 * rerun after every change to a hand because the bot logic and the instant-win checks read the
 * groupings it stores on each Player.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using SimpleJSON;


namespace Syrevia.TLMN
{
    /// <summary>
    /// Lives on one scene object. Unity calls Awake once, Update every frame and OnApplicationPause
    /// on pause; everything else starts from those, from UI buttons calling the public Player*
    /// methods, or from coroutines chained through StartCoroutine.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// Objects
        /// </summary>
        public GoogleAnalyticsV4 googleAnalytics;
        public GameObject goGame;
        public GameObject goSetting;
        public DialogBox dialogBox;
        public Image imgBackground;
        /// <summary>
        /// The four seat objects laid out in the scene; in solo mode only entries 0 and 2 are used,
        /// and entries 1 and 3 are hidden.
        /// </summary>
        public Player[] AllPlayers;
        /// <summary>
        /// Seats taking part in the hand, with players[i].playerIndex equal to i. Index 0 is the
        /// user and every other index is a bot, which is what all the curPlayerIndex == 0 tests
        /// rely on.
        /// </summary>
        public Player[] players;
        public GameObject[] _cardBack;
        /// <summary>
        /// Filled in Awake with one object per card, so the object for card number n is _cardList[n
        /// - 9]; a card number outside 9–60 would index out of range.
        /// </summary>
        public GameObject[] _cardList;
        public GameObject deckHolder;
        public GameObject _btnReady;
        /// <summary>
        /// _btnDanhBai, _btnBoChon and _btnBoLuot are shown only while the code waits for the user,
        /// and Update uses _btnDanhBai.activeSelf to fire the timeout once.
        /// </summary>
        public GameObject _btnDanhBai;
        public GameObject _btnBoChon;
        public GameObject _btnBoLuot;
        /// <summary>
        /// Shown only when isTest is true; its label says which bot is to act next.
        /// </summary>
        public GameObject _btnTest;

        /// <summary>
        /// Seconds allowed per turn (15); both the countdown in Update and the timer bar ratio use
        /// it.
        /// </summary>
        private float timeWaiting;
        /// <summary>
        /// After a hand, the user must hold at least GameCash times this value to be offered
        /// another hand; with GameCash 100 that is 1000.
        /// </summary>
        private int minCashRateToPlay;
        /// <summary>
        /// Indexed by finishing place minus one: first place wins 6 × GameCash, and second to
        /// fourth lose 1, 2 and 3 × GameCash.
        /// </summary>
        private List<int> finishCashRate;
        /// <summary>
        /// Set when a second priced throw lands in a round that already has cashChat pending;
        /// ClearTurn then pays the pending amount twice.
        /// </summary>
        private bool biChatde;
        /// <summary>
        /// Multipliers of GameCash used by ChatDacBiet for each kind of chop; CHAT_DOI_2 adds
        /// chat2Den and chat2Do together.
        /// </summary>
        private int chat2Den;
        private int chat2Do;
        private int chat3DoiThong;
        private int chatTuQuy;
        private int chat4DoiThong;
        /// <summary>
        /// Experience by finishing place minus one, so last place earns 0 and PlayerEarnExp shows
        /// nothing for it.
        /// </summary>
        private List<int> expEarn;
        /// <summary>
        /// Experience the user gets each time one of its throws is priced by ChatDacBiet.
        /// </summary>
        private int expChat;
        /// <summary>
        /// The shuffled deck during a deal; GameStart hands out its last element and then removes
        /// it.
        /// </summary>
        private List<int> deck;
        /// <summary>
        /// Cards not yet thrown this hand, kept in ascending order, so its last element is the
        /// highest card not yet seen on the table; the advanced lead logic compares against it.
        /// </summary>
        private List<int> deckRemain;
        private List<string> thuHangName;

        /// <summary>
        /// Game values
        /// </summary>
        public int curPlayerIndex; //index của người chơi đang đánh bài
        private GameState _gameState; //trạng thái ván chơi
        private ThoiHang _thoiHang; //thối heo hay thối tứ quý
        /// <summary>
        /// Seats still taking part in the current round. ClearTurn subtracts the seats that emptied
        /// their hand during the round, and the finishing-place formula in _ThrowCard depends on
        /// this value.
        /// </summary>
        private int _totalPlayer; //tổng số người chơi
        /// <summary>
        /// Passes since the last ClearTurn; _BoLuot compares it with _totalPlayer to decide whether
        /// the round is over.
        /// </summary>
        private int _totalBoLuot;
        /// <summary>
        /// Seats that emptied their hand since the last ClearTurn, not since the deal; ClearTurn
        /// moves them out of _totalPlayer and zeroes this count.
        /// </summary>
        public int _totalZeroCards;
        /// <summary>
        /// Seat that most recently emptied its hand; NextPlayer starts after it when no other seat
        /// can take the lead.
        /// </summary>
        private int _lastZeroIndex;
        /// <summary>
        /// Seat of the latest throw in this round, or -1 when there has been none or when that
        /// thrower has just gone out; NextPlayer hands the lead back to it.
        /// </summary>
        private int _lastPlayIndex;
        /// <summary>
        /// Seconds left for the seat whose turn it is; reset to timeWaiting whenever the turn
        /// moves.
        /// </summary>
        private float _timeRemain;
        /// <summary>
        /// Throws of the current round in order. Empty means the next seat leads with anything;
        /// otherwise its last entry is the throw to beat.
        /// </summary>
        private List<ThrowHistory> _cardThrowList; //list những lá ném trước đó
        /// <summary>
        /// Seat that made the latest priced throw and seat whose throw it beat; ClearTurn sets both
        /// to -1 after paying.
        /// </summary>
        private int playerChatIndex;
        private int playerBiChatIndex;
        /// <summary>
        /// Money owed for chops in this round, summed by ChatDacBiet and paid out in ClearTurn.
        /// </summary>
        private double cashChat;
        /// <summary>
        /// Extra amount the last-placed seat pays, set by CheckThoiHang as GameCash times the
        /// counted units.
        /// </summary>
        private float cashThoi;
        private List<Bot> _botList;

        /// <summary>
        /// When true, bots wait for the test button instead of acting, their hands are shown face
        /// up, and bots that do act use the advanced logic.
        /// </summary>
        private bool isTest;

        bool[] ktTuQuy2;
        bool[] ktSanhRong;
        bool[] kt5DoiThong;
        bool[] kt6Doi;
        bool[] kt4XamCo;

        /// <summary>
        /// Seat 0's position recorded in Awake and put back at each deal.
        /// </summary>
        Vector3 PlayerPos;

        /// <summary>
        /// Units counted by CheckThoiHang for the last-placed hand; GameStart zeroes all three.
        /// </summary>
        int demThoi2;
        int demThoiDoiThong;
        int demThoiTuQuy;

        admob.Admob ad;

        #region  Unity default methods

        /// <summary>
        /// Builds the table: picks the active seats, creates all 52 card objects, sets the payout
        /// tables, then either restores a saved hand or sets up a new one. BotInit has to run
        /// before NewGame because NewGame reads _botList.
        /// </summary>
        void Awake()
        {
            imgBackground.sprite = Resources.Load<Sprite>("Sprites/Background/Skin/" + SettingData.Skin);

            // Solo maps scene seats 0 and 2 to players 0 and 1, so the two sit opposite each
            // other, and hides seats 1 and 3.
            if (SettingData.CheckSolo)
            {
                players = new Player[2];
                for (int i = 0; i < 2; i++)
                {
                    players[i] = AllPlayers[i * 2];
                    players[i].playerIndex = i;
                    AllPlayers[i * 2 + 1].gameObject.SetActive(false);
                }
            }
            else
            {
                players = new Player[4];
                for (int i = 0; i < 4; i++)
                {
                    players[i] = AllPlayers[i];
                    players[i].playerIndex = i;
                }
            }

            _cardList = new GameObject[52];
            for (int i = 0; i < 52; i++)
            {
                // Every card object comes from the same prefab and stays hidden until dealt;
                // cardNumber = i + 9 gives numbers 9 to 60, matching the _cardList[n - 9] lookup
                // used everywhere.
                _cardList[i] = (GameObject)Instantiate(Resources.Load("Prefaps/Card"));
                _cardList[i].name = "card " + (i + 1);
                _cardList[i].transform.SetParent(deckHolder.transform);
                _cardList[i].transform.position = new Vector3(0f, 0f);
                _cardList[i].transform.localScale = new Vector3(0.4f, 0.4f, 1f);
                Card Cr = _cardList[i].GetComponent<Card>();
                Cr.cardNumber = i + 9;
                Cr.orderInLayer = i;
                _cardList[i].SetActive(false);
            }

            PlayerPos = players[0].transform.position;
            timeWaiting = 15f;
            minCashRateToPlay = 10;
            
            ktTuQuy2 = new bool[4];
            ktSanhRong = new bool[4];
            kt5DoiThong = new bool[4];
            kt6Doi = new bool[4];
            kt4XamCo = new bool[4];

            finishCashRate = new List<int>()
            {
                6, -1, -2, -3
            };
            thuHangName = new List<string>()
            {
                "Nhất", "Nhì", "Ba", "Bét"
            };
            
            chat2Den = 1;
            biChatde = false;
            chat2Do = 2;
            chat3DoiThong = 2;
            chatTuQuy = 3;
            chat4DoiThong = 4;
            expEarn = new List<int>() {
                    6, 3, 1, 0
                };
            expChat = 2;

            BotInit();

            // A continued game goes through LoadGame, which itself falls back to NewGame when
            // nothing is saved.
            if (SettingData.IsContinue)
            {
                LoadGame();
            }
            else
            {
                NewGame();
            }

            _btnTest.SetActive(isTest);
            
            Waiting.Stop();

            initAdmob();

            googleAnalytics.LogScreen("Game Screen");
        }

        /// <summary>
        /// Runs the current seat's timer while a hand is played and the game is not paused. When
        /// the user's own time runs out, the buttons are hidden as a click would, and the lowest
        /// card is led for them, or they pass when following.
        /// </summary>
        void Update()
        {
            if (_gameState != GameState.DANG_CHOI || SettingData.IsPause)
            {
                return;
            }
            _timeRemain -= Time.deltaTime;
            // The timer bar is the remaining share of the turn: 7.5 s left of 15 s gives 0.5. Only
            // the user's own timeout is handled here; a bot's bar runs down, but bots act from
            // BotAutoDanhBai and not from the timer.
            players[curPlayerIndex].progressTimer.fillAmount = _timeRemain / timeWaiting;
            // Checking _btnDanhBai.activeSelf and hiding it at once makes this fire a single time;
            // otherwise every later frame with _timeRemain at or below 0 would start another throw
            // or pass.
            if (_timeRemain <= 0 && curPlayerIndex == 0 && _btnDanhBai.activeSelf)
            {
                _btnDanhBai.SetActive(false);
                _btnBoChon.SetActive(false);
                _btnBoLuot.SetActive(false);
                // With an empty round the user must lead, so the lowest card is played; otherwise
                // the user passes.
                if (_cardThrowList.Count == 0)
                {
                    PlayerAutoDanhBai();
                }
                else
                {
                    PlayerAutoBoLuot();
                }
            }
        }

        /// <summary>
        /// Saves on pause. Outside play, SaveGame writes an empty string to the saveGame preference
        /// instead of a hand.
        /// </summary>
        void OnApplicationPause()
        {
            SaveGame();
        }

        #endregion

        #region  Game initialization

        /// <summary>
        /// Deals and starts one hand. It resets all per-hand state and deals 13 cards to each seat,
        /// starting with curPlayerIndex. It lays out and groups every hand and ends the hand at
        /// once if XepCacBo flagged a seat for an instant win. Otherwise it gives the first turn to
        /// curPlayerIndex. It runs as a coroutine from PlayerReady so the deal can animate over
        /// frames.
        /// </summary>
        IEnumerator GameStart()
        {
            StartCoroutine(MoveBaiUpToPlayer(0));
            SettingData.GamesPlayed++;

            _cardThrowList = new List<ThrowHistory>();

            players[0].transform.position = PlayerPos;

            // Every seat starts the hand in play, so _totalPlayer is 4, or 2 in solo.
            _totalPlayer = players.Length;
            _totalBoLuot = 0;
            _totalZeroCards = 0;
            _lastZeroIndex = -1;
            _lastPlayIndex = -1;
            demThoi2 = 0;
            demThoiTuQuy = 0;
            demThoiDoiThong = 0;
            cashThoi = 0;
            for (int i = 0; i < players.Length; i++)
            {
                players[i].ClearGameInfo();
            }
            ClearBoard();

            // Card numbers 9 to 60 make the 52-card deck; deckRemain copies it before the shuffle
            // so it stays in ascending order.
            deck = new List<int>();
            for (int i = 9; i <= 60; i++)
            {
                deck.Add(i);
            }
            deckRemain = new List<int>(deck);
            deck = Commons.Shuffle(deck);
            goSetting.GetComponent<SettingManager>().SoundPlay(Audios.AUDIO_CHIA_BAI);

            // Deals round by round from the end of the shuffled deck, starting at curPlayerIndex
            // and wrapping to seat 0. With four seats this uses all 52 cards; in solo only 26 are
            // dealt and the rest stay in deck. The yield spreads the deal over frames, so the
            // MoveBaiUpToPlayer animations start one frame apart.
            for (int i = 0; i < 13; i++)
            {

                int idx = curPlayerIndex;
                for (int p = 0; p < _totalPlayer; p++)
                {
                    players[idx].CardInHand.Add(deck[deck.Count - 1]);
                    StartCoroutine(MoveBaiUpToPlayer(idx));

                    yield return null;

                    deck.RemoveAt(deck.Count - 1);

                    idx += 1;
                    if (idx > players.Length - 1)
                    {
                        idx = 0;
                    }
                }

            }

            yield return new WaitForSeconds(0.5f);
            
            // Bots' hands are sorted and grouped by XepCacBo, which also sets checkAnTrang for the
            // instant-win test below; their cards stay hidden unless isTest is true.
            for (int i = 1; i < players.Length; i++)
            {
                players[i].ReloadCardNumber(true);
                XepCacBo(players[i].CardInHand, i);

                if (isTest)
                {
                    for (int j = 0; j < players[i].CardInHand.Count; j++)
                    {
                        int val = players[i].CardInHand[j];
                        _cardList[val - 9].SetActive(true);
                        _cardList[val - 9].transform.position = new Vector3(0, 0);
                    }
                    players[i].CardInHand.Sort();
                    MoveUserCardToPos(i);
                }
            }
            // The user's cards are shown, marked as in the user's hand and unselected, then sorted
            // and laid out along the bottom.
            for (int i = 0; i < players[0].CardInHand.Count; i++)
            {
                int val = players[0].CardInHand[i];
                _cardList[val - 9].SetActive(true);
                _cardList[val - 9].transform.position = new Vector3(0, 0);
                Card Cr = _cardList[val - 9].GetComponent<Card>();
                Cr.cardState = CardState.IN_USER;
                Cr.inUser = true;
                Cr.wasSelected = false;
            }
            players[0].CardInHand.Sort();
            XepCacBo(players[0].CardInHand, 0);
            players[0].transform.position = new Vector3(players[0].transform.position.x, players[0].transform.position.y, 0);
            MoveUserCardToPos(0);

            // Seats are checked in index order and the first flagged seat wins. Its place is set
            // to 1 and GameFinished places everyone else last. NA_2DOITHONG, set by
            // KiemTra5DoiThong, maps to the CO_5DOITHONG win type.
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i].checkAnTrang == (int)ThoiHang.NA_2DOITHONG)
                {
                    players[i].ThuHang = 1;
                    StartCoroutine(GameFinished(PlayerWinType.CO_5DOITHONG));
                    yield break;
                }
                else if (players[i].checkAnTrang == (int)ThoiHang.NA_4XAMCO)
                {
                    players[i].ThuHang = 1;
                    StartCoroutine(GameFinished(PlayerWinType.CO_4XAMCO));
                    yield break;
                }
                else if (players[i].checkAnTrang == (int)ThoiHang.NA_SANHRONG)
                {
                    players[i].ThuHang = 1;
                    StartCoroutine(GameFinished(PlayerWinType.SANHRONG));
                    yield break;
                }
                else if (players[i].checkAnTrang == (int)ThoiHang.NA_6DOI)
                {
                    players[i].ThuHang = 1;
                    StartCoroutine(GameFinished(PlayerWinType.CO_6DOI));
                    yield break;
                }
            }

            // No instant win: the hand is live, so Update starts counting down for curPlayerIndex.
            _timeRemain = timeWaiting;
            _gameState = GameState.DANG_CHOI;
            _btnReady.SetActive(false);
            // The first seat to act leads freely because _cardThrowList is empty, so only the
            // throw button is shown.
            if (curPlayerIndex == 0) //player đánh trước
            {
                _btnDanhBai.SetActive(true);
                Commons.Vibrate();
            }
            else
            {
                if (!isTest)
                {
                    BotAutoDanhBai();
                }
                else
                {
                    _btnTest.transform.GetChild(0).GetComponent<Text>().text = "Bot " + curPlayerIndex + " đánh.";
                }
            }
        }

        /// <summary>
        /// Puts fixed 13-card hands into seats 0 to 3 by replacing each CardInHand list; it needs
        /// four seats.
        /// </summary>
        void baiTest()
        {
            Player P = players[0];
            List<int> ltlist = new List<int>() { 9, 10, 11, 12, 57, 13, 14, 17, 18, 39, 22, 40, 26 };
            P.CardInHand = ltlist;

            Player P2 = players[1];
            ltlist = new List<int>() { 15, 16, 27, 28, 29, 30, 31, 32, 33, 34, 37, 25, 58 };
            P2.CardInHand = ltlist;

            Player P3 = players[2];
            ltlist = new List<int>() { 23, 24, 21, 36, 41, 42, 43, 44, 56, 38, 50, 35, 59 };
            P3.CardInHand = ltlist;

            Player P4 = players[3];
            ltlist = new List<int>() { 19, 20, 45, 46, 47, 48, 49, 51, 52, 53, 54, 55, 60 };
            P4.CardInHand = ltlist;
        }

        /// <summary>
        /// Prices the hand of the seat that finished last. Each card 57 or 58 adds 1 and each card
        /// 59 or 60 adds 2. Each four-card entry in tap_bo_ngang adds 3. Pair runs add 2 for each
        /// 6-card entry met before the first 8-card entry, which adds 4 and stops the scan. The
        /// units add to the dem* counters, and cashThoi becomes GameCash times their sum. Example:
        /// holding 58, 60 and one four-card set at GameCash 100 gives (1 + 2 + 3) × 100 = 600.
        /// </summary>
        void CheckThoiHang(List<int> CardInHand, int index)
        {
            players[index].tap_bo_ngang = GetBoNgang(CardInHand);
            players[index].tap_bo_doc = GetBoDoc(CardInHand);
            players[index].tap_doi_thong = GetDoiThong(players[index].tap_bo_ngang);

            for (int i = 0; i < players[index].CardInHand.Count; i++)
            {
                if (players[index].CardInHand[i] == 58 || players[index].CardInHand[i] == 57 )
                {
                    demThoi2 = demThoi2 + 1;
                }
                if (players[index].CardInHand[i] == 59 || players[index].CardInHand[i] == 60)
                {
                    demThoi2 = demThoi2 + 2;
                }
                if (demThoi2 > 0)
                {
                    _thoiHang = ThoiHang.THOI2;
                }
            }

            for (int i = 0; i < players[index].tap_bo_ngang.Count; i++)
            {
                if (players[index].tap_bo_ngang[i].Count == 4)
                {
                    demThoiTuQuy = demThoiTuQuy + 3;
                    Debug.Log(" dem thoi tu quy :" + demThoiTuQuy);
                }
            }

            for(int i = 0; i < players[index].tap_doi_thong.Count; i++)
            {
                if (players[index].tap_doi_thong[i].Count == 8)
                {
                    demThoiDoiThong = demThoiDoiThong + 4;
                    Debug.Log("dem thoi doi thong " + demThoiDoiThong);
                    break;
                }
                else if (players[index].tap_doi_thong[i].Count == 6)
                {
                    demThoiDoiThong = demThoiDoiThong + 2;
                }
                Debug.Log(demThoiDoiThong);
            }
            cashThoi = SettingData.GameCash * ( demThoi2 + demThoiDoiThong + demThoiTuQuy);
            Debug.Log(cashThoi);
        }

        /// <summary>
        /// Ends the hand. It places seats that have no place yet and settles the round's pending
        /// chop, then pays the user and shows the result. After 4 seconds it makes the winner the
        /// next leader and either offers Ready or leaves the room. Bots' cash is not changed; only
        /// seat 0 and SettingData.UserCash move.
        /// </summary>
        IEnumerator GameFinished(PlayerWinType playerWinType)
        {
            Commons.Vibrate();
            // An instant win at the deal places only its winner; the others count as last.
            foreach (Player p in players.Where(p => p.ThuHang == -1))
            {
                p.ThuHang = players.Length;
            }

            // Setting KET_THUC first stops Update's timer and makes the Player* button handlers
            // ignore input while the hand is settled.
            _gameState = GameState.KET_THUC;
            // The hand's end also ends its round, so a chop made by the last throw is paid here.
            yield return StartCoroutine(ClearTurn());
            // Normal mode pays by finishing place; the CheckDemLa mode pays by the card counts
            // worked out in _ThrowCard.
            if (!SettingData.CheckDemLa)
            {
                if (SettingData.GameCash > 0f)
                {
                    // Example: GameCash 100 and second place give -1 * 100 = -100. Only the last
                    // place also pays cashThoi for the strong cards it kept.
                    float WinCash = finishCashRate[players[0].ThuHang - 1] * SettingData.GameCash - (players[0].ThuHang == players.Length ? cashThoi : 0);
                    players[0].UserCash += WinCash;
                    SettingData.UserCash += WinCash;
                    players[0].ShowCashAffect(WinCash);
                }
                // Experience by place: first 6, second 3, third 1, last 0.
                int Exp = expEarn[players[0].ThuHang - 1];
                SettingData.UserExp += Exp;
                StartCoroutine(PlayerEarnExp(Exp));
                players[0].UserStar = SettingData.UserStar;

                PlayerAffectType playerAffectType = PlayerAffectType.NOTHING;
                // The place picks the effect and the sound; only first place adds to GamesWin.
                switch (players[0].ThuHang)
                {
                    case 1:
                        playerAffectType = PlayerAffectType.NHAT;
                        goSetting.GetComponent<SettingManager>().SoundPlay(Audios.AUDIO_WINNER);
                        if (players[0].ThuHang == 1)
                        {
                            SettingData.GamesWin++;
                        }
                        break;
                    case 2:
                        playerAffectType = PlayerAffectType.NHI;
                        goSetting.GetComponent<SettingManager>().SoundPlay(Audios.AUDIO_LOSE);
                        break;
                    case 3:
                        playerAffectType = PlayerAffectType.BA;
                        goSetting.GetComponent<SettingManager>().SoundPlay(Audios.AUDIO_LOSE);
                        break;
                    case 4:
                        playerAffectType = PlayerAffectType.BET;
                        goSetting.GetComponent<SettingManager>().SoundPlay(Audios.AUDIO_LOSE);
                        break;
                }
                players[0].ShowAffect("bet", playerAffectType);
                // Instant wins show their own label; a normal finish shows the place name from
                // thuHangName.
                switch (playerWinType)
                {
                    case PlayerWinType.SANHRONG:
                        players[0].ShowAffect("SANH RONG", playerAffectType);
                        break;
                    case PlayerWinType.CO_5DOITHONG:
                        players[0].ShowAffect("5 DOI THONG", playerAffectType);
                        break;
                    case PlayerWinType.TUQUY2:
                        players[0].ShowAffect("TU QUY 2", playerAffectType);
                        break;
                    case PlayerWinType.CO_6DOI:
                        players[0].ShowAffect("6 DOI", playerAffectType);
                        break;
                    case PlayerWinType.CO_4XAMCO:
                        players[0].ShowAffect("4 XAM CO", playerAffectType);
                        break;
                    case PlayerWinType.NORMAL:
                        players[0].ShowAffect(thuHangName[players[0].ThuHang - 1], playerAffectType);
                        break;
                }
            }
            else
            {
                // Example: CardDemLaWin 7 at GameCash 100 gives the winner 700, and a losing user
                // with -7 gets -700. cashThoi is added to the stored cash but not to the amount
                // shown.
                if (SettingData.GameCash > 0f)
                {
                    float WinCash = players[0].CardDemLaWin * SettingData.GameCash;
                    players[0].UserCash += WinCash + cashThoi;
                    SettingData.UserCash += WinCash +cashThoi;
                    players[0].ShowCashAffect(WinCash);
                }

                PlayerAffectType playerAffectType = PlayerAffectType.NOTHING;
                if (players[0].ThuHang == 1)
                {
                    playerAffectType = PlayerAffectType.NHAT;
                    goSetting.GetComponent<SettingManager>().SoundPlay(Audios.AUDIO_WINNER);
                    if (players[0].ThuHang == 1)
                    {
                        SettingData.GamesWin ++;
                    }
                }
                else
                {
                    goSetting.GetComponent<SettingManager>().SoundPlay(Audios.AUDIO_LOSE);
                }
                players[0].ShowAffect("bet", playerAffectType);
            }

            _btnDanhBai.SetActive(false);
            _btnBoLuot.SetActive(false);
            _btnBoChon.SetActive(false);

            // The result stays on screen for 4 seconds before the round's throws are forgotten.
            yield return new WaitForSeconds(4f);
            _cardThrowList.Clear();
            // The first-placed seat leads the next hand, since GameStart deals from curPlayerIndex
            // and gives it the first turn.
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i].ThuHang == 1)
                {
                    curPlayerIndex = i;
                    break;
                }
            }
            showAd();
            // With GameCash 100 the user needs 1000 to stay. Otherwise PlayerLeaveRoom runs;
            // because the state is KET_THUC, its SaveGame writes the empty string.
            if (SettingData.UserCash < SettingData.GameCash * minCashRateToPlay)
            {
                PlayerLeaveRoom();
            }
            else
            {
                StartCoroutine(showReady(2f));
            }
        }

        IEnumerator showReady(float timeDelay)
        {
            yield return new WaitForSeconds(timeDelay);
            _btnReady.gameObject.SetActive(true);
            yield return null;
        }

        #endregion

        #region  Coroutine used on this class

        /// <summary>
        /// Carries out one throw for curPlayerIndex. It validates the throw, removes the cards from
        /// the hand and records the throw. It prices chops, animates the cards, handles the thrower
        /// going out and then moves the turn on. For the user it is started by PlayerDanhBai or the
        /// timeout; for bots it is started by BotAutoDanhBai.
        /// </summary>
        IEnumerator _ThrowCard(List<int> cardList)
        {
            Player _player = players[curPlayerIndex];
            string cards = string.Empty;
            for (int i = 0; i < cardList.Count; i++)
            {
                cards += cardList[i] + ", ";
            }
            Debug.Log("player " + _player.name + " throw cards: " + cards);

            // Waits while the game is paused, so a bot throw or a timeout does not land during the
            // pause.
            while (SettingData.IsPause)
            {
                yield return null;
            }

            // A copy is needed because bots hand over a Suite's own cardList, and both GetPairType
            // and MoveThrowCardToPos reorder the list they get.
            List<int> cardThrow = new List<int>(cardList);
            ThrowType throwType = CanThrow(cardThrow);
            // A rejected throw shows a message and ends here without changing the turn or the
            // hand.
            if (throwType == ThrowType.KHONG_DUOC)
            {
                if (curPlayerIndex == 0)
                {
                    ShowModal("Lá bài bạn chọn không hợp lệ");
                }
                else
                {
                    ShowModal("Có lỗi xảy ra!!!!");
                }
                yield break;
            }

            // Bots wait one second before their cards move, unless isTest is true.
            if (curPlayerIndex > 0 && !isTest)
            {
                yield return new WaitForSeconds(1f);
            }

            goSetting.GetComponent<SettingManager>().SoundPlay(Audios.AUDIO_HA_BAI);
            // Except removes every thrown card from the hand and from deckRemain and keeps the
            // rest in order.
            _player.CardInHand = _player.CardInHand.Except(cardThrow).ToList();
            deckRemain = deckRemain.Except(cardThrow).ToList();
            XepCacBo(_player.CardInHand, curPlayerIndex);
            if (curPlayerIndex > 0)
            {
                _player.ReloadCardNumber(true);
            }

            // Recorded before ChatDacBiet runs, because ChatDacBiet takes the chopped seat from
            // the second-last entry of _cardThrowList.
            UpdateThrowHistory(_player, cardThrow);

            string msgAffect = string.Empty;
            // Any type other than BINH_THUONG is a chop: ChatDacBiet adds its price to cashChat
            // and returns the text that floats over the throw.
            if (throwType != ThrowType.BINH_THUONG)
            {
                msgAffect = ChatDacBiet(throwType, _player.playerIndex);
                goSetting.GetComponent<SettingManager>().SoundPlay(Audios.AUDIO_CHAT_DAC_BIET);
            }
            // Thrown cards start at the thrower's seat and are then moved to the table by
            // MoveThrowCardToPos.
            for (int i = 0; i < cardThrow.Count; i++)
            {
                _cardList[cardThrow[i] - 9].transform.position = players[curPlayerIndex].transform.position;
                _cardList[cardThrow[i] - 9].SetActive(true);
            }
            MoveThrowCardToPos(cardThrow, msgAffect);

            _lastPlayIndex = curPlayerIndex;
            // The thrower has gone out. In normal mode it gets the next place; in CheckDemLa mode
            // the hand ends at once with this seat as winner.
            if (_player.CardInHand.Count == 0)
            {
                if (!SettingData.CheckDemLa)
                {
                    if (!SettingData.CheckSolo)
                    {
                        // Place is 5 - _totalPlayer + _totalZeroCards. With four seats, the first
                        // seat out in the opening round gets 5 - 4 + 0 = 1, and a second seat out
                        // in that same round gets 5 - 4 + 1 = 2. Once ClearTurn has cut
                        // _totalPlayer to 3, the next seat out gets 5 - 3 + 0 = 2. Solo uses 3
                        // instead of 5.
                        _player.ThuHang = 5 - _totalPlayer + _totalZeroCards;
                    }
                    else
                    {
                        _player.ThuHang = 3 - _totalPlayer + _totalZeroCards;
                    }
                    _totalZeroCards++;
                    _lastZeroIndex = curPlayerIndex;
                    // _lastPlayIndex becomes -1 so that, if the round closes, NextPlayer gives the
                    // lead to the seat after this one instead of to the seat that went out.
                    _lastPlayIndex = -1;
                }
                else
                {
                    Debug.Log("thang dem la");
                    _player.ThuHang = 1;
                    _player.CardDemLaWin = 0;
                    // Every hand is shown face up, and every other seat is charged its cards left
                    // plus a bonus: 2 if it holds 57 or 58, 4 if it holds 59 or 60. The sorted
                    // hand means the last such card decides, so 59 or 60 outweighs 57 or 58. A
                    // seat still holding 13 cards pays 25 plus the bonus. Example: 5 cards
                    // including 58 cost 7. The winner's CardDemLaWin is the sum of all charges.
                    for (int i = 0; i < players.Length; i++)
                    {
                        MoveUserCardToPos(i);

                        int cardValue = 0;
                        for (int j = 0; j < players[i].CardInHand.Count; j++)
                        {
                            if (players[i].CardInHand[j] == 58 || players[i].CardInHand[j] == 57)
                            {
                                cardValue = 2;
                            }
                            else if (players[i].CardInHand[j] > 58)
                            {
                                cardValue= 4;
                            }
                        }
                        if (i != curPlayerIndex)
                        {
                            if (players[i].CardInHand.Count < 13)
                            {
                                _player.CardDemLaWin += players[i].CardInHand.Count + cardValue;
                                players[i].CardDemLaWin = -(players[i].CardInHand.Count + cardValue );
                            }
                            else
                            {
                                _player.CardDemLaWin += 25 + cardValue;
                                players[i].CardDemLaWin = -(25 + cardValue);
                            }
                        }
                    }
                    StartCoroutine(GameFinished(PlayerWinType.NORMAL));
                    yield break;
                }
            }
            // Only one seat still holds cards. It is placed last, its hand is shown and priced by
            // CheckThoiHang, and the hand ends. curPlayerIndex is set to -1 because nobody has a
            // turn.
            if (_totalPlayer == _totalZeroCards + 1)
            {
                curPlayerIndex = -1;
                for (int i = 0; i < players.Length; i++)
                {
                    if (players[i].ThuHang == -1)
                    {
                        MoveUserCardToPos(i);
                        if (!SettingData.CheckSolo)
                        {
                            players[i].ThuHang = 4;
                        }
                        else
                        {
                            players[i].ThuHang = 2;
                        }
                        CheckThoiHang(players[i].CardInHand, i);
                        break;
                    }
                }
                StartCoroutine(GameFinished(PlayerWinType.NORMAL));
            }
            else
            {
                players[curPlayerIndex].progressTimer.fillAmount = 0f;
                if (curPlayerIndex == 0)
                {
                    MoveUserCardToPos(0);
                }

                // If NextPlayer comes back to the thrower, every other seat has passed or gone
                // out, so the round closes and the thrower leads again.
                int tempIdx = curPlayerIndex;
                NextPlayer();
                if (tempIdx == curPlayerIndex)
                {
                    yield return StartCoroutine(ClearTurn());
                }

                _timeRemain = timeWaiting;
                if (curPlayerIndex == 0)
                {
                    _btnDanhBai.SetActive(true);
                    // The pass button and the hint appear only when there is a throw to answer.
                    if (_cardThrowList.Count > 0)
                    {
                        _btnBoLuot.SetActive(true);
                        GuideCardToThrow();
                    }
                    Commons.Vibrate();
                }
                else
                {
                    if (!isTest)
                    {
                        BotAutoDanhBai();
                    }
                    else
                    {
                        _btnTest.transform.GetChild(0).GetComponent<Text>().text = "Bot " + curPlayerIndex + " đánh.";
                    }
                }
            }
        }
        /// <summary>
        /// Records a pass for curPlayerIndex and moves the turn on. A seat that passed stays out
        /// until ClearTurn resets BoLuot, because NextPlayer skips seats that passed.
        /// </summary>
        IEnumerator _BoLuot()
        {
            while (SettingData.IsPause)
            {
                yield return null;
            }

            if (curPlayerIndex > 0 && !isTest)
            {
                yield return new WaitForSeconds(1f);
            }

            Debug.Log("_BoLuot: " + curPlayerIndex);
            Player _player = players[curPlayerIndex];
            _player.BoLuot = true;

            // For the user, any hand-picked or hinted selection is dropped and the cards are laid
            // out flat again.
            if (curPlayerIndex == 0)
            {
                _btnDanhBai.SetActive(false);
                _btnBoChon.SetActive(false);
                _btnBoLuot.SetActive(false);
                foreach (int v in players[0].CardInHand)
                {
                    _cardList[v - 9].GetComponent<Card>().wasSelected = false;
                }
                MoveUserCardToPos(0);
            }

            _totalBoLuot++;
            players[curPlayerIndex].progressTimer.fillAmount = 0f;
            int tempIdx = curPlayerIndex;
            NextPlayer();
            
            // The round closes when all other seats have passed, or when passes plus seats gone
            // out this round cover every seat. It also closes when NextPlayer lands on the same
            // seat or on the seat of the last throw. Example: four seats with one throw and three
            // passes give _totalBoLuot 3 = 4 - 1, and NextPlayer returns the thrower because every
            // other seat is marked BoLuot.
            if (_totalBoLuot == _totalPlayer - 1 || _totalBoLuot + _totalZeroCards == _totalPlayer || tempIdx == curPlayerIndex || _lastPlayIndex == curPlayerIndex)
            {
                yield return StartCoroutine(ClearTurn());
            }
            // After ClearTurn the throw list is empty, so a user who is next gets only the throw
            // button and must lead.
            _timeRemain = timeWaiting;
            if (curPlayerIndex == 0)
            {
                _btnDanhBai.SetActive(true);
                if (_cardThrowList.Count > 0)
                {
                    _btnBoLuot.SetActive(true);
                    GuideCardToThrow();
                }
                else
                {
                    _btnBoLuot.SetActive(false);
                }
                Commons.Vibrate();
            }
            else
            {
                if (!isTest)
                {
                    BotAutoDanhBai();
                }
                else
                {
                    _btnTest.transform.GetChild(0).GetComponent<Text>().text = "Bot " + curPlayerIndex + " đánh.";
                }
            }
        }
        /// <summary>
        /// Closes a round after a one-second pause. It pays any pending chop and clears the passes.
        /// It hides and forgets the round's thrown cards and drops seats that went out from
        /// _totalPlayer. Callers yield on it, so the next turn starts only afterwards.
        /// </summary>
        IEnumerator ClearTurn()
        {
            yield return new WaitForSeconds(1f);
            // The payment is cashChat, doubled when biChatde is set. Example at GameCash 100: a
            // chop priced CHAT_2_DO adds 200. If a four-card set then chops that 3-pair run,
            // CHAT_3_DOI_THONG adds another 200 and sets biChatde, so 400 × 2 = 800 moves to the
            // last chopper. Only seat 0's cash is changed; for bots the amount is just shown.
            if (cashChat > 0)
            {
                int mul;
                if (biChatde)
                {
                    mul = 2;
                }
                else
                {
                    mul = 1;
                }
                Player playerChat = players[playerChatIndex];
                Player playerBiChat = players[playerBiChatIndex];

                if (playerBiChatIndex == 0)
                {
                    playerBiChat.UserCash -= cashChat * mul;
                    SettingData.UserCash -= (float)(cashChat * mul);
                }
                ShowCashAffect(playerBiChatIndex, string.Empty, cashChat * -mul);

                if (playerChatIndex == 0)
                {
                    playerChat.UserCash += cashChat * mul;
                    SettingData.UserCash += (float)(cashChat * mul);
                }
                ShowCashAffect(playerChatIndex, string.Empty, cashChat * mul);

            }

            _totalBoLuot = 0;
            playerChatIndex = -1;
            playerBiChatIndex = -1;
            biChatde = false;
            cashChat = 0;
            for (int i = 0; i < players.Length; i++)
            {
                players[i].BoLuot = false;
            }

            // Every card thrown in this round is hidden; cards from earlier rounds were hidden by
            // earlier calls.
            for (int i = 0; i < _cardThrowList.Count; i++)
            {
                for (int j = 0; j < _cardThrowList[i].CardThrow.Count; j++)
                {
                    _cardList[_cardThrowList[i].CardThrow[j] - 9].SetActive(false);
                }
            }
            _cardThrowList.Clear();

            // Seats that went out this round leave _totalPlayer for the next round, which the
            // place formula in _ThrowCard relies on.
            _totalPlayer = _totalPlayer - _totalZeroCards;
            _totalZeroCards = 0;
            _lastZeroIndex = -1;
            _lastPlayIndex = -1;
        }

        #region Bot's actions
        /// <summary>
        /// Entry point for a bot's turn. It returns at once for the user or for a seat with no
        /// cards. Otherwise it picks cards with the simple or the advanced logic and throws them,
        /// or passes when the list it gets is empty.
        /// </summary>
        public void BotAutoDanhBai()
        {
            if (players[curPlayerIndex].CardInHand.Count == 0 || curPlayerIndex == 0)
            {
                return;
            }

            List<int> botThrow = null;
            // UserStar × 20 is passed to NewRandom.randomPercent, so a 3-star bot passes 60 and a
            // 5-star bot passes 100.
            bool botNangCao = NewRandom.randomPercent(Convert.ToInt32(players[curPlayerIndex].UserStar * 20));
            if (isTest || botNangCao)
            {
                botThrow = new List<int>(BotAutoDanhBai_NangCao());
            }
            else
            {
                botThrow = new List<int>(BotAutoDanhBai_DonGian());
            }
            if (botThrow.Count > 0)
            {
                StartCoroutine(_ThrowCard(botThrow));
            }
            else
            {
                BotAutoBoLuot();
            }
        }
        private void BotAutoBoLuot()
        {
            StartCoroutine(_BoLuot());
        }

        /// <summary>
        /// Simple bot choice. It reads the groupings XepCacBo left in listCardSort. When leading it
        /// uses only the first entry; when following it tries each entry in order and returns the
        /// first match. An empty list means pass.
        /// </summary>
        private List<int> BotAutoDanhBai_DonGian()
        {
            if (_cardThrowList.Count == 0) //đánh cái
            {
                // Le holds this grouping's cards that are in no group and Bo holds its groups;
                // both are sorted below, so index 0 is the lowest.
                CardSort cardSort = players[curPlayerIndex].listCardSort[0];

                // Counts singles below 60, so every single except card 60 counts.
                int le2den1do = 0;
                for (int i = 0; i < cardSort.Le.Count; i++)
                {
                    if (cardSort.Le[i] < 60)
                    {
                        le2den1do++;
                    }
                }
                cardSort.Bo.Sort();
                cardSort.Le.Sort();

                //tier 1: còn 2 bộ + số ko bao kê được
                if (le2den1do <= 1)
                {
                    // At most one such single: the branches below choose between the lowest single
                    // and a group, using Suite.isStrong with the number of seats in the round, and
                    // otherwise lead through botThrowBo_DonGian.
                    if (cardSort.Bo.Count == 0 && le2den1do == 0 && cardSort.Le.Count == 2) //còn 2 lẻ
                    {
                        List<int> cardList = new List<int>();
                        cardList.Add(cardSort.Le[0]);
                        return cardList;
                    }
                    else if (le2den1do == 0 && cardSort.Bo.Count == 1 && cardSort.Le.Count == 1) //còn 1 bộ + 1 lẻ
                    {
                        return botThrowLe_DonGian(cardSort);
                    }
                    else if (le2den1do == 1 && cardSort.Le.Count == 2 && cardSort.Bo.Count == 1) //còn 1 bộ + 1 số 2 đen + 1 số có thể bao kê được
                    {
                        if (cardSort.Bo[0].isStrong(_totalPlayer))
                        {
                            return botThrowBo_DonGian(cardSort);
                        }
                        else
                        {
                            List<int> cardList = new List<int>();
                            cardList.Add(cardSort.Le[0]);
                            return cardList;
                        }
                    }
                    else if (le2den1do == 0 && cardSort.Bo.Count == 2 && cardSort.Bo[1].isStrong(_totalPlayer))
                    {
                        List<int> cardList = new List<int>();
                        cardList.AddRange(cardSort.Bo[1].cardList);
                        return cardList;
                    }
                    return botThrowBo_DonGian(cardSort);
                }
                else if (le2den1do == 2)
                {
                    // Exactly two such singles: a single leads only if every ordinary group tops
                    // out at value 12 or more; pair runs and four-card sets are ignored in this
                    // test. Any lower ordinary group leads first.
                    bool ot = true;
                    for (int i = 0; i < cardSort.Bo.Count; i++)
                    {
                        if (cardSort.Bo[i].suiteType == SuiteType.DOI_THONG)
                        {
                            continue;
                        }
                        else if (cardSort.Bo[i].suiteType == SuiteType.BO_NGANG && cardSort.Bo[i].Count == 4)
                        {
                            continue;
                        }
                        else if (cardSort.Bo[i].valueList[cardSort.Bo[i].valueList.Count - 1] < 12)
                        {
                            ot = false;
                            break;
                        }
                    }
                    if (ot)
                    {
                        return botThrowLe_DonGian(cardSort);
                    }
                    else
                    {
                        return botThrowBo_DonGian(cardSort);
                    }
                }
                else
                {
                    // Three or more: find the highest single below 57, that is below value 15, or
                    // keep 0 if there is none.
                    int cardLeCaoNhat = 0;
                    for (int i = cardSort.Le.Count - 1; i >= 0; i--)
                    {
                        if (cardSort.Le[i] < 57)
                        {
                            cardLeCaoNhat = cardSort.Le[i];
                            break;
                        }
                    }

                    // Example: singles 10, 57 and 60 give 10, and 10 ≤ 11, so a group leads. With
                    // no single below 57 the value stays 0 and a group leads as well.
                    if (cardLeCaoNhat <= 11)
                    {
                        return botThrowBo_DonGian(cardSort);
                    }
                    else
                    {
                        // Same test as above, with a threshold of value 13.
                        bool ot = true;
                        for (int i = 0; i < cardSort.Bo.Count; i++)
                        {
                            if (cardSort.Bo[i].suiteType == SuiteType.DOI_THONG)
                            {
                                continue;
                            }
                            else if (cardSort.Bo[i].suiteType == SuiteType.BO_NGANG && cardSort.Bo[i].Count == 4)
                            {
                                continue;
                            }
                            else if (cardSort.Bo[i].valueList[cardSort.Bo[i].valueList.Count - 1] < 13)
                            {
                                ot = false;
                                break;
                            }
                        }
                        if (ot)
                        {
                            return botThrowLe_DonGian(cardSort);
                        }
                        else
                        {
                            return botThrowBo_DonGian(cardSort);
                        }
                    }
                }
            }
            else //đánh chặn
            {
                // Following: each grouping in listCardSort order is tried against the last throw.
                List<int> lastCardThrow = _cardThrowList[_cardThrowList.Count - 1].CardThrow;
                for (int j = 0; j < players[curPlayerIndex].listCardSort.Count; j++)
                {
                    CardSort cardSort = players[curPlayerIndex].listCardSort[j];
                    if (lastCardThrow.Count == 1)
                    {
                        // Value of the single being answered, ceil(card / 4). Value 15 means cards
                        // 57 to 60, which this code first answers with a 4-pair run, a four-card
                        // set or a 3-pair run.
                        int _value = (int)Math.Ceiling((float)lastCardThrow[0] / 4);
                        if (_value == 15)
                        {
                            for (int k = 0; k < cardSort.Bo.Count; k++)
                            {
                                if ((cardSort.Bo[k].suiteType == SuiteType.DOI_THONG && cardSort.Bo[k].cardList.Count == 8) || (cardSort.Bo[k].suiteType == SuiteType.BO_NGANG && cardSort.Bo[k].cardList.Count == 4))
                                {
                                    List<int> cardList = new List<int>();
                                    cardList.AddRange(cardSort.Bo[k].cardList);
                                    return cardList;
                                }
                                else if (cardSort.Bo[k].suiteType == SuiteType.DOI_THONG && cardSort.Bo[k].cardList.Count == 6)
                                {
                                    List<int> cardList = new List<int>();
                                    cardList.AddRange(cardSort.Bo[k].cardList);
                                    return cardList;
                                }
                            }
                        }
                        if (cardSort.Le.Count == 0)
                        {
                            continue;
                        }

                        // Le is ascending, so this is the lowest single that beats the last card.
                        for (int i = 0; i < cardSort.Le.Count; i++)
                        {
                            if (cardSort.Le[i] > lastCardThrow[0])
                            {
                                List<int> cardList = new List<int>();
                                cardList.Add(cardSort.Le[i]);
                                return cardList;
                            }
                        }
                    }
                    else
                    {
                        // The Suite built from the last throw gives its type and length. A 4-pair
                        // run is answered only by a higher 4-pair run. A four-card set is answered
                        // by any 4-pair run or a higher set, and a 3-pair run by a 4-pair run, a
                        // four-card set or a higher 3-pair run. A value-15 pair is answered by
                        // those or by a higher pair.
                        Suite su = new Suite(lastCardThrow);

                        if (cardSort.Bo.Count == 0)
                        {
                            continue;
                        }

                        cardSort.Bo.Sort();
                        if (su.suiteType == SuiteType.DOI_THONG && su.Count == 8)
                        {
                            for (int i = 0; i < cardSort.Bo.Count; i++)
                            {
                                if (cardSort.Bo[i].suiteType == SuiteType.DOI_THONG && cardSort.Bo[i].Count == 8 && su.cardList[7] < cardSort.Bo[i].cardList[7])
                                {
                                    return cardSort.Bo[i].cardList;
                                }
                            }
                        }
                        else if (su.suiteType == SuiteType.BO_NGANG && su.Count == 4)
                        {
                            for (int i = 0; i < cardSort.Bo.Count; i++)
                            {
                                if (cardSort.Bo[i].suiteType == SuiteType.DOI_THONG && cardSort.Bo[i].Count == 8)
                                {
                                    return cardSort.Bo[i].cardList;
                                }
                                else if (cardSort.Bo[i].suiteType == SuiteType.BO_NGANG && cardSort.Bo[i].Count == 4 && su.cardList[3] < cardSort.Bo[i].cardList[3])
                                {
                                    return cardSort.Bo[i].cardList;
                                }
                            }
                        }
                        else if (su.suiteType == SuiteType.DOI_THONG && su.Count == 6)
                        {
                            for (int i = 0; i < cardSort.Bo.Count; i++)
                            {
                                if (cardSort.Bo[i].suiteType == SuiteType.DOI_THONG && cardSort.Bo[i].Count == 8)
                                {
                                    return cardSort.Bo[i].cardList;
                                }
                                else if (cardSort.Bo[i].suiteType == SuiteType.BO_NGANG && cardSort.Bo[i].Count == 4)
                                {
                                    return cardSort.Bo[i].cardList;
                                }
                                else if (cardSort.Bo[i].suiteType == SuiteType.DOI_THONG && cardSort.Bo[i].Count == 6 && su.cardList[5] < cardSort.Bo[i].cardList[5])
                                {
                                    return cardSort.Bo[i].cardList;
                                }
                            }
                        }
                        else if (su.suiteType == SuiteType.BO_NGANG && su.Count == 2 && su.cardList[0] > 56)
                        {
                            for (int i = 0; i < cardSort.Bo.Count; i++)
                            {
                                if (cardSort.Bo[i].suiteType == SuiteType.DOI_THONG && cardSort.Bo[i].Count == 8)
                                {
                                    return cardSort.Bo[i].cardList;
                                }
                                else if (cardSort.Bo[i].suiteType == SuiteType.BO_NGANG && cardSort.Bo[i].Count == 4)
                                {
                                    return cardSort.Bo[i].cardList;
                                }
                                else if (cardSort.Bo[i].suiteType == SuiteType.BO_NGANG && cardSort.Bo[i].Count == 2 && su.cardList[1] < cardSort.Bo[i].cardList[1])
                                {
                                    return cardSort.Bo[i].cardList;
                                }
                            }
                        }
                        else
                        {
                            // Ordinary answer: a group of the same type and length with a higher
                            // top card. Groups that share a card with one of the seat's four-card
                            // sets or pair runs are skipped, so those stay whole for chopping.
                            Player P = players[curPlayerIndex];
                            for (int i = 0; i < cardSort.Bo.Count; i++)
                            {
                                if (su.suiteType == cardSort.Bo[i].suiteType && su.Count == cardSort.Bo[i].Count && su.cardList[su.Count - 1] < cardSort.Bo[i].cardList[cardSort.Bo[i].Count - 1])
                                {
                                    bool ok = true;
                                    for (int j1 = 0; j1 < P.tap_bo_ngang.Count; j1++)
                                    {
                                        if (P.tap_bo_ngang[j1].Count != 4)
                                        {
                                            continue;
                                        }
                                        List<int> cList = new List<int>(P.tap_bo_ngang[j1]);
                                        cList = cList.Intersect(cardSort.Bo[i].cardList).ToList();
                                        if (cList.Count > 0)
                                        {
                                            ok = false;
                                            break;
                                        }
                                    }
                                    if (!ok)
                                    {
                                        continue;
                                    }
                                    for (int j1 = 0; j1 < P.tap_doi_thong.Count; j1++)
                                    {
                                        List<int> cList = new List<int>(P.tap_doi_thong[j1]);
                                        cList = cList.Intersect(cardSort.Bo[i].cardList).ToList();
                                        if (cList.Count > 0)
                                        {
                                            ok = false;
                                            break;
                                        }
                                    }
                                    if (!ok)
                                    {
                                        continue;
                                    }

                                    return cardSort.Bo[i].cardList;
                                }
                            }
                        }
                    }
                }

                // No grouping can answer, so the bot passes.
                return new List<int>();
            }
        }
        #region bot's easy level
        /// <summary>
        /// Leads a group: normally the first in Bo order, but the second one when the first is a
        /// four-card set, a three-card set of value 14 or more, or a pair run. With no groups it
        /// falls back to the lowest single.
        /// </summary>
        private List<int> botThrowBo_DonGian(CardSort cs)
        {
            if (cs.Bo.Count > 0)
            {
                if (cs.Bo.Count > 1)
                {
                    if ((cs.Bo[0].suiteType == SuiteType.BO_NGANG && (cs.Bo[0].Count == 4 || (cs.Bo[0].Count == 3 && cs.Bo[0].valueList[0] >= 14)))
                        || cs.Bo[0].suiteType == SuiteType.DOI_THONG)
                    {
                        return cs.Bo[1].cardList;
                    }
                }
                return cs.Bo[0].cardList;
            }
            return botThrowLe_DonGian(cs);
        }
        /// <summary>
        /// Lowest single of the grouping; Le must not be empty.
        /// </summary>
        private List<int> botThrowLe_DonGian(CardSort cs)
        {
            List<int> cardList = new List<int>();
            cardList.Add(cs.Le[0]);
            return cardList;
        }
        #endregion
        #region bot's advanced level
        /// <summary>
        /// Advanced bot choice. SetSuiteRank first ranks every group of this seat against the other
        /// hands, and both the lead and the follow logic read those ranks.
        /// </summary>
        private List<int> BotAutoDanhBai_NangCao()
        {
            SetSuiteRank();

            if (_cardThrowList.Count == 0) //đánh cái
            {
                return BotAutoDanhBai_NangCao_CoCai();
            }
            else //đánh chặn
            {
                return BotAutoDanhBai_NangCao_KhongCoCai();
            }
        }
        /// <summary>
        /// Lead with the advanced logic, using only the first grouping; the rules are tried in
        /// order and the first one that fits decides.
        /// </summary>
        private List<int> BotAutoDanhBai_NangCao_CoCai()
        {
            CardSort cardSort = players[curPlayerIndex].listCardSort[0];
            for(int i = 0; i < cardSort.Bo.Count;i++)
            {
                Debug.Log(cardSort.Bo[i].suiteRank + " - " + String.Join(",", cardSort.Bo[i].cardList.Select(n => n.ToString()).ToArray()));
            }
            if (cardSort.Bo.Count == 0)
            {
                return botThrowLe_NangCao(cardSort);
            }
            if (cardSort.Le.Count == 0)
            {
                return botThrowBo_NangCao(cardSort);
            }
            // nhoCoKe and boDacBietidx hold the first group ranked BO_NHO_CO_BAO_KE and
            // BO_DAC_BIET; the two counters count how many such groups there are.
            int nhoCoKe = -1;
            int co1BoNhoCoKe = 0;
            int co1BoDacBiet = 0;
            int boDacBietidx = -1;
            for(int i = 0; i < cardSort.Bo.Count;i++)
            {
                if (cardSort.Bo[i].suiteRank == SuiteRank.BO_NHO_CO_BAO_KE)
                {
                    co1BoNhoCoKe++;
                    if(nhoCoKe == -1)
                    {
                        nhoCoKe = i;
                    }
                }
                if (cardSort.Bo[i].suiteRank == SuiteRank.BO_DAC_BIET)
                {
                    co1BoDacBiet++;
                    if(boDacBietidx == -1)
                    {
                        boDacBietidx = i;
                    }
                }
            }
            // A group with that rank whose top card is 32 or less, which is value 8 or less by
            // ceil(card / 4), leads first.
            if (co1BoNhoCoKe >=1 && cardSort.Bo[nhoCoKe].cardList[cardSort.Bo[nhoCoKe].cardList.Count - 1] <= 32)
            {
                return cardSort.Bo[nhoCoKe].cardList;
            }
            if (cardSort.Le.Count >= 2)
            {
                //kiểm tra xem nếu có 2 số lé < J
                co1BoNhoCoKe = 0;
                // Counts singles up to 36, which is value 9 or less; the counter variable is
                // reused for this.
                for (int j = 0; j < cardSort.Le.Count; j++)
                {
                    if (cardSort.Le[j] <= 36)
                    {
                        co1BoNhoCoKe++;
                    }
                }
                if (co1BoNhoCoKe >= 2)
                {
                    return botThrowLe_NangCao(cardSort);
                }
                //đánh bộ đặc biệt dễ bị chặn
                else if (cardSort.Bo.Count == 1 && cardSort.Bo[0].cardList[cardSort.Bo[0].cardList.Count - 1] >= 40)
                {
                    // Only one group, and it tops out at 40 or more (value 10 or more): keep it
                    // and lead a single.
                    return botThrowLe_NangCao(cardSort);
                }
            }
            if(cardSort.Le.Count == 1 && cardSort.Bo.Count ==1)
            {
                // One group and one single left. If the single is higher, it leads only when it is
                // the highest card not yet thrown (the last of deckRemain); otherwise the group
                // leads first.
                if (cardSort.Le[0] > cardSort.Bo[0].cardList[cardSort.Bo[0].cardList.Count - 1])
                {
                    if (cardSort.Le[0] == deckRemain[deckRemain.Count - 1])
                    {
                        return botThrowLe_NangCao(cardSort);
                    }
                    else
                    {
                        return cardSort.Bo[0].cardList;
                    }
                }
                else
                {
                    // The single is below the group: lead the group if its rank marks it as
                    // special, unique or large, otherwise lead the single.
                    if (cardSort.Bo[0].suiteRank == SuiteRank.BO_DAC_BIET || cardSort.Bo[0].suiteRank == SuiteRank.BO_DUY_NHAT || cardSort.Bo[0].suiteRank == SuiteRank.BO_DUY_NHAT_10 || cardSort.Bo[0].suiteRank == SuiteRank.BO_LON)
                    {
                        return cardSort.Bo[0].cardList;
                    }
                    else
                    {
                        return botThrowLe_NangCao(cardSort);
                    }
                }
            }
            if (co1BoDacBiet > 0)
            {
                // With a special group in hand: lead a single of 36 or less; otherwise lead the
                // lowest group if there are three or more groups; with two groups, lead a single.
                if ( cardSort.Le[0] <= 36)
                {
                    return botThrowLe_NangCao(cardSort);
                }
                else if ( cardSort.Bo.Count >= 3)
                {
                    return botThrowBo_NangCao(cardSort);
                }
                else if (cardSort.Bo.Count == 2)
                {
                    if (cardSort.Le.Count > 0)
                    {
                        return botThrowLe_NangCao(cardSort);
                    }
                   
                    return cardSort.Bo[boDacBietidx].cardList;
                }
            }
            // Fallback: lead the lowest group after sorting.
            return botThrowBo_NangCao(cardSort);
        }
        /// <summary>
        /// Follow with the advanced logic. Like the simple follow, it walks the groupings in order.
        /// It also stops early when a grouping would leave too many singles, looks at other seats'
        /// hands before committing a single, and holds back some groups by their rank.
        /// </summary>
        private List<int> BotAutoDanhBai_NangCao_KhongCoCai()
        {
            List<int> lastCardThrow = _cardThrowList[_cardThrowList.Count - 1].CardThrow;
            for (int j = 0; j < players[curPlayerIndex].listCardSort.Count; j++)
            {
                CardSort cardSort = players[curPlayerIndex].listCardSort[j];
                if (lastCardThrow.Count == 1)
                {
                    int _value = (int)Math.Ceiling((float)lastCardThrow[0] / 4);
                    if (_value == 15)
                    {
                        for (int k = 0; k < cardSort.Bo.Count; k++)
                        {
                            if (cardSort.Bo[k].suiteType == SuiteType.DOI_THONG && cardSort.Bo[k].cardList.Count == 8)
                            {
                                List<int> cardList = new List<int>();
                                cardList.AddRange(cardSort.Bo[k].cardList);
                                return cardList;
                            }
                            else if (cardSort.Bo[k].suiteType == SuiteType.BO_NGANG && cardSort.Bo[k].cardList.Count == 4)
                            {
                                List<int> cardList = new List<int>();
                                cardList.AddRange(cardSort.Bo[k].cardList);
                                return cardList;
                            }
                            else if (cardSort.Bo[k].suiteType == SuiteType.DOI_THONG && cardSort.Bo[k].cardList.Count == 6)
                            {
                                List<int> cardList = new List<int>();
                                cardList.AddRange(cardSort.Bo[k].cardList);
                                return cardList;
                            }
                        }
                    }

                    // The search stops once a grouping leaves three or more singles than the first
                    // grouping; the break ends the whole loop, so the bot passes. Example: the
                    // first grouping has 2 singles and this one has 5.
                    if (cardSort.Le.Count >= players[curPlayerIndex].listCardSort[0].Le.Count + 3)
                    {
                        break;
                    }
                    if (cardSort.Le.Count == 0)
                    {
                        continue;
                    }

                    // Two seats left in the round: answer with the highest single if it beats the
                    // last card.
                    if (_totalPlayer - _totalZeroCards == 2 && cardSort.Le[cardSort.Le.Count - 1] > lastCardThrow[0])
                    {
                        List<int> cardList = new List<int>();
                        cardList.Add(cardSort.Le[cardSort.Le.Count - 1]);
                        return cardList;
                    }
                    // Otherwise play the lowest beating single that no other seat still in the
                    // round (not passed, holding cards) could beat with a single from its first
                    // grouping.
                    for (int i = 0; i < cardSort.Le.Count; i++)
                    {
                        if (cardSort.Le[i] > lastCardThrow[0])
                        {
                            bool sendCard = false;
                            for (int k = 0; k < players.Length; k++)
                            {
                                if (sendCard) break;
                                if (k == curPlayerIndex) continue;
                                if (players[k].BoLuot || players[k].CardInHand.Count == 0) continue;
                                for (int m = players[k].listCardSort[0].Le.Count - 1; m >= 0; m--)
                                {
                                    if (players[k].listCardSort[0].Le[m] > cardSort.Le[i])
                                    {
                                        sendCard = true;
                                        break;
                                    }
                                }
                            }
                            if (!sendCard)
                            {
                                List<int> cardList = new List<int>();
                                cardList.Add(cardSort.Le[i]);
                                return cardList;
                            }
                        }
                    }
                }
                else
                {
                    // For multi-card throws the limit is two extra singles.
                    if (cardSort.Le.Count >= players[curPlayerIndex].listCardSort[0].Le.Count + 2)
                    {
                        break;
                    }
                    Suite su = new Suite(lastCardThrow);

                    if (cardSort.Bo.Count == 0)
                    {
                        continue;
                    }

                    cardSort.Bo.Sort();
                    if (su.suiteType == SuiteType.DOI_THONG && su.Count == 8)
                    {
                        for (int i = 0; i < cardSort.Bo.Count; i++)
                        {
                            if (cardSort.Bo[i].suiteType == SuiteType.DOI_THONG && cardSort.Bo[i].Count == 8 && su.cardList[7] < cardSort.Bo[i].cardList[7])
                            {
                                return cardSort.Bo[i].cardList;
                            }
                        }
                    }
                    else if (su.suiteType == SuiteType.BO_NGANG && su.Count == 4)
                    {
                        for (int i = 0; i < cardSort.Bo.Count; i++)
                        {
                            if (cardSort.Bo[i].suiteType == SuiteType.DOI_THONG && cardSort.Bo[i].Count == 8)
                            {
                                return cardSort.Bo[i].cardList;
                            }
                            else if (cardSort.Bo[i].suiteType == SuiteType.BO_NGANG && cardSort.Bo[i].Count == 4 && su.cardList[3] < cardSort.Bo[i].cardList[3])
                            {
                                return cardSort.Bo[i].cardList;
                            }
                        }
                    }
                    else if (su.suiteType == SuiteType.DOI_THONG && su.Count == 6)
                    {
                        for (int i = 0; i < cardSort.Bo.Count; i++)
                        {
                            if (cardSort.Bo[i].suiteType == SuiteType.DOI_THONG && cardSort.Bo[i].Count == 8)
                            {
                                return cardSort.Bo[i].cardList;
                            }
                            else if (cardSort.Bo[i].suiteType == SuiteType.BO_NGANG && cardSort.Bo[i].Count == 4)
                            {
                                return cardSort.Bo[i].cardList;
                            }
                            else if (cardSort.Bo[i].suiteType == SuiteType.DOI_THONG && cardSort.Bo[i].Count == 6 && su.cardList[5] < cardSort.Bo[i].cardList[5])
                            {
                                return cardSort.Bo[i].cardList;
                            }
                        }
                    }
                    else if (su.suiteType == SuiteType.BO_NGANG && su.Count == 2 && su.cardList[0] > 56)
                    {
                        for (int i = 0; i < cardSort.Bo.Count; i++)
                        {
                            if (cardSort.Bo[i].suiteType == SuiteType.DOI_THONG && cardSort.Bo[i].Count == 8)
                            {
                                return cardSort.Bo[i].cardList;
                            }
                            else if (cardSort.Bo[i].suiteType == SuiteType.BO_NGANG && cardSort.Bo[i].Count == 4)
                            {
                                return cardSort.Bo[i].cardList;
                            }
                            else if (cardSort.Bo[i].suiteType == SuiteType.BO_NGANG && cardSort.Bo[i].Count == 2 && su.cardList[1] < cardSort.Bo[i].cardList[1])
                            {
                                return cardSort.Bo[i].cardList;
                            }
                        }
                    }
                    else
                    {
                        Player P = players[curPlayerIndex];
                        for (int i = 0; i < cardSort.Bo.Count; i++)
                        {
                            if (su.suiteType == cardSort.Bo[i].suiteType && su.Count == cardSort.Bo[i].Count && su.cardList[su.Count - 1] < cardSort.Bo[i].cardList[cardSort.Bo[i].Count - 1])
                            {
                                bool ok = true;
                                for (int j1 = 0; j1 < P.tap_bo_ngang.Count; j1++)
                                {
                                    if (P.tap_bo_ngang[j1].Count != 4)
                                    {
                                        continue;
                                    }
                                    List<int> cList = new List<int>(P.tap_bo_ngang[j1]);
                                    cList = cList.Intersect(cardSort.Bo[i].cardList).ToList();
                                    if (cList.Count > 0)
                                    {
                                        ok = false;
                                        break;
                                    }
                                }
                                if (!ok)
                                {
                                    continue;
                                }
                                for (int j1 = 0; j1 < P.tap_doi_thong.Count; j1++)
                                {
                                    List<int> cList = new List<int>(P.tap_doi_thong[j1]);
                                    cList = cList.Intersect(cardSort.Bo[i].cardList).ToList();
                                    if (cList.Count > 0)
                                    {
                                        ok = false;
                                        break;
                                    }
                                }
                                if (!ok)
                                {
                                    continue;
                                }
                                // Holds back a group whose lowest card is 53 or more (value 14 or
                                // 15) when answering a set, if the seat still has two or more
                                // singles and the second lowest of them is 40 or less.
                                if (su.suiteType == SuiteType.BO_NGANG && cardSort.Bo[i].cardList[0] >= 53 && cardSort.Le.Count >= 2 && cardSort.Le[1] <= 40)
                                {
                                    continue;
                                }

                                // A group that is the whole hand is always played, since it
                                // empties the hand; otherwise groups ranked BO_TB_KO_BAO_KE are
                                // held back.
                                if(cardSort.Bo[i].cardList.Count == players[curPlayerIndex].CardInHand.Count)
                                {
                                    return cardSort.Bo[i].cardList;
                                }
                                else
                                {
                                    if(cardSort.Bo[i].suiteRank == SuiteRank.BO_TB_KO_BAO_KE)
                                    {
                                        continue;
                                    }
                                    return cardSort.Bo[i].cardList;
                                }
                            }
                        }
                    }
                }
            }

            return new List<int>();
        }
        #endregion
        /// <summary>
        /// Sets suiteRank on every group of every grouping of curPlayerIndex. Pair runs and
        /// four-card sets are ranked BO_DAC_BIET. For other groups, ok says whether this grouping
        /// has a higher group of the same type and length outside the seat's four-card sets and
        /// pair runs. nhonhat says some other seat holds a same-length set or run with a higher top
        /// card, and lonhon says some other seat holds one with a lower top card.
        /// </summary>
        private void SetSuiteRank()
        {
            Player P = players[curPlayerIndex];
            for (int j = 0; j < players[curPlayerIndex].listCardSort.Count; j++)
            {
                CardSort cardSort = players[curPlayerIndex].listCardSort[j];
                cardSort.Bo.Sort();
                
                for (int i = 0; i < cardSort.Bo.Count; i++)
                {
                    Suite s = cardSort.Bo[i];
                    if(s.suiteType == SuiteType.DOI_THONG || (s.suiteType == SuiteType.BO_NGANG && s.cardList.Count == 4))
                    {
                        s.suiteRank = SuiteRank.BO_DAC_BIET;
                    }
                    else
                    {
                        bool ok = false;
                        for (int k = cardSort.Bo.Count - 1; k >= 0; k--)
                        {
                            if (s.suiteType == cardSort.Bo[k].suiteType && s.Count == cardSort.Bo[k].Count && s.cardList[s.Count - 1] < cardSort.Bo[k].cardList[cardSort.Bo[k].Count - 1])
                            {
                                bool check = true;
                                for (int j1 = 0; j1 < P.tap_bo_ngang.Count; j1++)
                                {
                                    if (P.tap_bo_ngang[j1].Count != 4)
                                    {
                                        continue;
                                    }
                                    List<int> cList = new List<int>(P.tap_bo_ngang[j1]);
                                    cList = cList.Intersect(cardSort.Bo[k].cardList).ToList();
                                    if (cList.Count > 0)
                                    {
                                        check = false;
                                        break;
                                    }
                                }
                                if (!check)
                                {
                                    continue;
                                }
                                for (int j1 = 0; j1 < P.tap_doi_thong.Count; j1++)
                                {
                                    List<int> cList = new List<int>(P.tap_doi_thong[j1]);
                                    cList = cList.Intersect(cardSort.Bo[k].cardList).ToList();
                                    if (cList.Count > 0)
                                    {
                                        check = false;
                                        break;
                                    }
                                }
                                if (!check)
                                {
                                    continue;
                                }
                                ok = true;
                                break;
                            }
                        }
                        bool nhonhat = false;
                        bool lonhon = false;
                        // Compares with the other seats' tap_bo_ngang or tap_bo_doc, which list
                        // every set and run found in their hands rather than one chosen grouping;
                        // the loop stops once both flags are set.
                        for(int k= 0;k < players.Length;k++)
                        {
                            if (nhonhat && lonhon) break;
                            if (k == curPlayerIndex) continue;
                            Player pl = players[k];
                            
                            if (s.suiteType == SuiteType.BO_NGANG)
                            {
                                for(int m=0;m<pl.tap_bo_ngang.Count;m++)
                                {
                                    if (s.cardList.Count == pl.tap_bo_ngang[m].Count)
                                    {
                                        if (s.cardList[s.cardList.Count - 1] < pl.tap_bo_ngang[m][pl.tap_bo_ngang[m].Count - 1])
                                        {
                                            nhonhat = true;
                                            continue;
                                        }
                                        if (s.cardList[s.cardList.Count - 1] > pl.tap_bo_ngang[m][pl.tap_bo_ngang[m].Count - 1])
                                        {
                                            lonhon = true;
                                            continue;
                                        }
                                    }                                
                                }
                            }
                            else if (s.suiteType == SuiteType.BO_DOC)
                            {
                                for (int m = 0; m < pl.tap_bo_doc.Count; m++)
                                {
                                    if (s.cardList.Count == pl.tap_bo_doc[m].Count)
                                    {
                                        if (s.cardList[s.cardList.Count - 1] < pl.tap_bo_doc[m][pl.tap_bo_doc[m].Count - 1])
                                        {
                                            nhonhat = true;
                                            continue;
                                        }
                                        if (s.cardList[s.cardList.Count - 1] > pl.tap_bo_doc[m][pl.tap_bo_doc[m].Count - 1])
                                        {
                                            lonhon = true;
                                            continue;
                                        }
                                    }
                                }

                            }

                        }

                        // Nothing lower elsewhere but something higher gives BO_NHO_CO_BAO_KE or
                        // BO_NHO_KO_BAO_KE by ok. Nothing either way gives BO_DUY_NHAT_10 when the
                        // top card is 40 or less, else BO_DUY_NHAT. Both lower and higher give
                        // BO_TB_CO_BAO_KE or BO_TB_KO_BAO_KE by ok, and only lower gives BO_LON.
                        if (!lonhon)
                        {
                            if (nhonhat)
                            {
                                if (!ok)
                                {
                                    s.suiteRank = SuiteRank.BO_NHO_KO_BAO_KE;
                                }
                                else
                                {
                                    s.suiteRank = SuiteRank.BO_NHO_CO_BAO_KE;
                                }
                            }
                            else
                            {
                                if(s.cardList[s.cardList.Count - 1] <= 40)
                                {
                                    s.suiteRank = SuiteRank.BO_DUY_NHAT_10;
                                }
                                else
                                {
                                    s.suiteRank = SuiteRank.BO_DUY_NHAT;
                                }
                            }
                        }
                        else
                        {
                            if (nhonhat)
                            {
                                if (!ok)
                                {
                                    s.suiteRank = SuiteRank.BO_TB_KO_BAO_KE;
                                }
                                else
                                {
                                    s.suiteRank = SuiteRank.BO_TB_CO_BAO_KE;
                                }
                            }
                            else
                            {
                                s.suiteRank = SuiteRank.BO_LON;
                            }
                        }
                    }
                }
                cardSort.Bo.Sort();
            }
        }
       
        /// <summary>
        /// Sorts Bo and leads its first group; Bo must not be empty.
        /// </summary>
        private List<int> botThrowBo_NangCao(CardSort cs)
        {
            cs.Bo.Sort();
            return cs.Bo[0].cardList;
        }
        /// <summary>
        /// Lowest single, except when only two seats remain in the round and the other seat holds a
        /// single card; then the highest single is led.
        /// </summary>
        private List<int> botThrowLe_NangCao(CardSort cs)
        {
            List<int> temp = new List<int>();
            if(_totalPlayer - _totalZeroCards == 2)
            {
                Player P = null;
                for(int i = 0; i< players.Length;i++)
                {
                    if (players[i].CardInHand.Count == 0 || i == curPlayerIndex)
                        continue;
                    P = players[i];
                    break;
                }
                if (P != null )
                {
                    if (P.CardInHand.Count == 1)
                    {
                        temp.Add(cs.Le[cs.Le.Count - 1]);
                        return temp;
                    }
                }
            }

            temp.Add(cs.Le[0]);
            return temp;
        }
        /// <summary>
        /// Returns false when the chance roll fails, or when boList holds a higher group of the
        /// same type and length that is outside the seat's four-card sets and pair runs. Otherwise
        /// it returns true only if the other seats' first groupings hold both a higher and a lower
        /// group of that type and length.
        /// </summary>
        private bool botCheckNhin(List<int> cardList, List<Suite> boList)
        {
            // Here UserStar is converted to an int before the × 20, so 2.5 stars gives
            // Convert.ToInt32(2.5) = 2 (rounding to even) and 40, while BotAutoDanhBai passes 50
            // for the same stars.
            bool ok = NewRandom.randomPercent(Convert.ToInt32(players[curPlayerIndex].UserStar) * 20);
            if (ok)
            {
                Suite su = new Suite(cardList);

                Player P = players[curPlayerIndex];
                for (int i = boList.Count - 1; i >= 0; i--)
                {
                    if (su.suiteType == boList[i].suiteType && su.Count == boList[i].Count && su.cardList[su.Count - 1] < boList[i].cardList[boList[i].Count - 1])
                    {
                        bool check = true;
                        for (int j = 0; j < P.tap_bo_ngang.Count; j++)
                        {
                            if (P.tap_bo_ngang[j].Count != 4)
                            {
                                continue;
                            }
                            List<int> cList = new List<int>(P.tap_bo_ngang[j]);
                            cList = cList.Intersect(boList[i].cardList).ToList();
                            if (cList.Count > 0)
                            {
                                check = false;
                                break;
                            }
                        }
                        if (!check)
                        {
                            continue;
                        }
                        for (int j = 0; j < P.tap_doi_thong.Count; j++)
                        {
                            List<int> cList = new List<int>(P.tap_doi_thong[j]);
                            cList = cList.Intersect(boList[i].cardList).ToList();
                            if (cList.Count > 0)
                            {
                                check = false;
                                break;
                            }
                        }
                        if (!check)
                        {
                            continue;
                        }

                        Debug.Log("ton tai 1 bo cua nguoi choi lon hon bo lua chon");
                        return false;
                    }
                }
                bool nhonhat = false;
                bool lonhon = false;
                for(int i= 0;i < players.Length;i++)
                {
                    if (nhonhat && lonhon) break;
                    if (i == curPlayerIndex) continue;
                    P = players[i];
                    CardSort cs = P.listCardSort[0];
                    for (int j=0;j < cs.Bo.Count; j++)
                    {
                        if (su.suiteType == cs.Bo[j].suiteType && su.Count == cs.Bo[j].Count)
                        {
                            if (su.cardList[su.Count - 1] < cs.Bo[j].cardList[cs.Bo[j].Count - 1])
                            {
                                nhonhat = true;
                            } 
                            else if (su.cardList[su.Count - 1] > cs.Bo[j].cardList[cs.Bo[j].Count - 1])
                            {
                                lonhon = true;
                            }
                        }
                    }               
                }
                if (nhonhat && lonhon)
                {
                    return true;
                }
                return false;
            }
            return false;
        }


        #endregion

        #region Player action when play
        /// <summary>
        /// Called by the Ready button; GameStart hides the button once dealing is done.
        /// </summary>
        public void PlayerReady()
        {
            StartCoroutine(GameStart());
        }

        /// <summary>
        /// User's throw: collects the cards marked wasSelected, in hand order, and starts
        /// _ThrowCard only if CanThrow accepts them. The buttons are hidden so they cannot be
        /// pressed again while the throw runs.
        /// </summary>
        public void PlayerDanhBai()
        {
            if (_gameState != GameState.DANG_CHOI)
            {
                return;
            }
            if (curPlayerIndex != 0)
            {
                return;
            }
            List<int> cardList = new List<int>();
            for (int i = 0; i < players[0].CardInHand.Count; i++)
            {
                int n = players[0].CardInHand[i];
                Card Cr = _cardList[n - 9].GetComponent<Card>();
                if (Cr.wasSelected)
                {
                    cardList.Add(n);
                }
            }

            if (CanThrow(cardList) != ThrowType.KHONG_DUOC)
            {
                StartCoroutine(_ThrowCard(cardList));

                _btnDanhBai.SetActive(false);
                _btnBoChon.SetActive(false);
                _btnBoLuot.SetActive(false);
            }
            else
            {
                ShowModal("Lá bài bạn chọn không hợp lệ");
            }
        }
        /// <summary>
        /// User's pass; ignored outside play or when it is not seat 0's turn.
        /// </summary>
        public void PlayerBoLuot()
        {
            if (_gameState != GameState.DANG_CHOI)
            {
                return;
            }
            if (curPlayerIndex != 0)
            {
                return;
            }
            StartCoroutine(_BoLuot());
            _btnDanhBai.SetActive(false);
            _btnBoChon.SetActive(false);
            _btnBoLuot.SetActive(false);
        }
        /// <summary>
        /// Timeout lead: CardInHand is kept sorted, so index 0 is the lowest card, and any single
        /// is valid when leading.
        /// </summary>
        private void PlayerAutoDanhBai()
        {
            List<int> cardList = new List<int> { players[0].CardInHand[0] };
            StartCoroutine(_ThrowCard(cardList));
        }

        private void PlayerAutoBoLuot()
        {
            StartCoroutine(_BoLuot());
        }
        #endregion

        #endregion

        #region Normal method

        /// <summary>
        /// Preselects a suggested answer to the last throw and shows _btnBoChon when one is found.
        /// The indices refer to listCard, a sorted copy of the hand; matching cards get
        /// wasSelected, so MoveUserCardToPos draws them raised.
        /// </summary>
        void GuideCardToThrow()
        {
            List<int> listCard = new List<int>(players[0].CardInHand);
            listCard.Sort();
            List<int> listIdx = new List<int>();
            List<int> boToSelect = _cardThrowList[_cardThrowList.Count - 1].CardThrow;
            // This sorts the stored history entry itself, not a copy.
            boToSelect.Sort();
            int length = boToSelect.Count;
            // A single of value 15 (card above 56) gets a 3-pair run, or failing that a four-card
            // set, as the hint; any other single gets no hint.
            if (length == 1)
            {
                if (boToSelect[0] > 56)
                {
                    listIdx = ListIndexOfDoiThong(listCard, 3, 0);
                    if (listIdx.Count == 0)
                    {
                        int tuquy = IndexOfTuQuy(listCard);
                        if (tuquy >= 0)
                        {
                            listIdx = new List<int>() { tuquy, tuquy + 1, tuquy + 2, tuquy + 3 };
                        }
                    }
                }
            }
            else
            {
                PairType pairType = GetPairType(boToSelect);
                // A value-15 set gets a hint only when it is a pair: a four-card set, or failing
                // that a 4-pair run.
                if (pairType == PairType.NGANG && boToSelect[0] > 56)
                {
                    if (length > 2)
                    {
                        return;
                    }
                    int tuquy = IndexOfTuQuy(listCard);
                    if (tuquy >= 0)
                    {
                        listIdx = new List<int>() { tuquy, tuquy + 1, tuquy + 2, tuquy + 3 };
                    }
                    else
                    {
                        listIdx = ListIndexOfDoiThong(listCard, 4, 0);
                    }
                }
                else if (pairType == PairType.DOI_THONG)
                {
                    // Pair runs: the same number of pairs with a top card above the last throw's
                    // top card; for a 3-pair run, a 4-pair run is tried when no 3-pair run is
                    // found.
                    listIdx = ListIndexOfDoiThong(listCard, length / 2, boToSelect[length - 1]);
                    if (listIdx.Count == 0 && length == 6)
                    {
                        listIdx = ListIndexOfDoiThong(listCard, 4, boToSelect[length - 1]);
                    }
                }
                else if (pairType == PairType.DOC)
                {
                    listIdx = ListIndexOfDoc(listCard, length, boToSelect[length - 1]);
                }
                else if (pairType == PairType.NGANG)
                {
                    listIdx = ListIndexOfNgang(listCard, length, boToSelect[length - 1]);
                }
            }

            if (listIdx.Count > 0)
            {
                for (int i = 0; i < listCard.Count; i++)
                {
                    Card Cr = _cardList[listCard[i] - 9].GetComponent<Card>();
                    if (listIdx.Contains(i))
                    {
                        Cr.wasSelected = true;
                    }
                    else
                    {
                        Cr.wasSelected = false;
                    }
                }
                _btnBoChon.SetActive(true);
            }

            MoveUserCardToPos(0);
        }

        /// <summary>
        /// Flags a pair-run entry of 10 or more cards, that is five or more consecutive pairs, as
        /// an instant win.
        /// </summary>
        private void KiemTra5DoiThong(List<List<int>> ListKiemTra, int playerIndex)
        {
            for (int i = 0; i < ListKiemTra.Count; i++)
            {
                if (ListKiemTra[i].Count >= 5 * 2)
                {
                    players[playerIndex].checkAnTrang = (int)ThoiHang.NA_2DOITHONG;
                }
            }
        }

        /// <summary>
        /// Flags a run of exactly 12 cards; GetBoDoc leaves out value 15, so that covers every
        /// value from 3 to 14.
        /// </summary>
        private void KiemTraSanhRong(List<List<int>> ListKiemTra, int playerIndex)
        {
            for (int i = 0; i < ListKiemTra.Count; i++)
            {
                if (ListKiemTra[i].Count == 12)
                {
                    players[playerIndex].checkAnTrang = (int)ThoiHang.NA_SANHRONG;
                }
            }
        }

        /// <summary>
        /// Counts entries of three or more cards. GetBoNgang lists each three-card set once but
        /// each four-card set as one 4-card and four 3-card entries, so four separate three-card
        /// sets reach 4 while one four-card set alone already reaches 5.
        /// </summary>
        private void KiemTra4XamCo(List<List<int>> ListKiemTra, int playerIndex)
        {
            int Dem = 0;
            for (int i = 0; i < ListKiemTra.Count; i++)
            {
                if (ListKiemTra[i].Count >= 3)
                {
                    Dem++;
                }
            }
            if (Dem == 4)
            {
                players[playerIndex].checkAnTrang = (int)ThoiHang.NA_4XAMCO;
            }
        }

        /// <summary>
        /// Counts pairs by walking tap_bo_ngang with jumps that match GetBoNgang's layout. A
        /// three-card set is one 3-card and three 2-card entries, so it counts 1 and jumps 4. A
        /// four-card set writes 1 + 4 + 6 = 11 entries, so it counts 2 and jumps 11. A plain pair
        /// counts 1. Exactly 6 flags the hand; pairs of five values plus one three-card set give 5
        /// + 1 = 6.
        /// </summary>
        private void KiemTra6Doi(List<List<int>> ListKiemTra, int playerIndex)
        {
            int Dem = 0;
            int i = 0;
            while (i < ListKiemTra.Count)
            {
                if (Dem == 0 && ListKiemTra[i].Count == 2)
                {
                    Dem += 1;
                    i++;
                }
                else if (ListKiemTra[i].Count == 3)
                {
                    Dem += 1;
                    i += 4;
                }
                else if (ListKiemTra[i].Count == 4)
                {
                    Dem += 2;
                    i += 11;
                }
                else
                {
                    Dem += 1;
                    i++;
                }
            }
            if (Dem == 6)
            {
                Debug.Log("6 doiiiiiiiiiiiiiiiiiiiiiiiii +++ " + playerIndex + " : " + Dem);
                players[playerIndex].checkAnTrang = (int)ThoiHang.NA_6DOI;
            }
        }
        /// <summary>
        /// Sorts the hand in place, rebuilds the seat's sets, runs and pair runs, and runs the
        /// instant-win checks. It then lists every combination of non-overlapping groups as a
        /// CardSort with the leftover cards in Le, plus one grouping with no groups. The list is
        /// sorted and reversed, and both bot levels treat entry 0 as the preferred grouping.
        /// GameStart, _ThrowCard and LoadGame rerun it after each change to a hand.
        /// </summary>
        private void XepCacBo(List<int> listOfCard, int playerIndex)
        {
            Player P = players[playerIndex];
            listOfCard.Sort();
            P.listCardSort = new List<CardSort>();

            List<int> l = new List<int>(listOfCard);
            P.tap_bo_ngang = GetBoNgang(l);
            P.tap_bo_doc = GetBoDoc(l);
            P.tap_doi_thong = GetDoiThong(P.tap_bo_ngang);

            //kiểm tra có 5 đôi thông: 2-3-4-5-6
            KiemTra5DoiThong(P.tap_doi_thong, playerIndex);

            //kiểm tra 4 xám cô: 3 3 3 - 4 4 4 - 5 5 5 - 6 6 6 
            KiemTra4XamCo(P.tap_bo_ngang, playerIndex);

            //kiểm tra Sảnh rồng: 3-4-5-6-7-8-9-10-J-Q-K-A
            KiemTraSanhRong(P.tap_bo_doc, playerIndex);

            //kiểm tra có 6 đôi
            KiemTra6Doi(P.tap_bo_ngang, playerIndex);

            // bo_groups is the pool for the combinations: every set, including each 2- and 3-card
            // subset of a four-card set, every run and every pair run.
            P.bo_groups = new List<List<int>>(P.tap_bo_ngang);
            P.bo_groups.AddRange(P.tap_bo_doc);
            P.bo_groups.AddRange(P.tap_doi_thong);

            if (P.bo_groups.Count > 0)
            {
                CardSort s = null;

                // Each group starts a branch, and getToHop adds every way to extend it with later
                // groups, so a hand with many groups yields many entries.
                for (int i = 0; i < P.bo_groups.Count; i++)
                {
                    s = new CardSort();
                    s.Bo.Add(new Suite(P.bo_groups[i]));
                    getToHop(P.listCardSort, s, P.bo_groups[i], P.bo_groups, i + 1);
                }

                for (int i = 0; i < P.listCardSort.Count; i++)
                {
                    s = P.listCardSort[i];
                    s.Le = new List<int>(listOfCard);
                    for (int j = 0; j < s.Bo.Count; j++)
                    {
                        s.Le = s.Le.Except(s.Bo[j].cardList).ToList();
                    }
                }

                // The all-singles grouping is always added, so listCardSort is never empty.
                s = new CardSort();
                s.Le.AddRange(listOfCard);
                P.listCardSort.Add(s);

                P.listCardSort.Sort();
                P.listCardSort.Reverse();
            }
            else
            {
                CardSort s = new CardSort();
                s.Le.AddRange(listOfCard);
                P.listCardSort.Add(s);
            }
        }
        /// <summary>
        /// Depth-first: records the current combination, then for each later group that shares no
        /// card with cardList adds that group and recurses from the next index. With groups A, B, C
        /// where B overlaps A, the branch from A records {A}, skips B and records {A, C}.
        /// </summary>
        private void getToHop(List<CardSort> listCardSort, CardSort cs, List<int> cardList, List<List<int>> bo_groups, int idx)
        {
            if (idx == bo_groups.Count)
            {
                listCardSort.Add(new CardSort(cs));
            }
            else
            {
                listCardSort.Add(new CardSort(cs));
                for (int i = idx; i < bo_groups.Count; i++)
                {
                    CardSort _cs = new CardSort(cs);

                    List<int> _list = new List<int>(cardList);

                    if (_list.Intersect(bo_groups[i]).Count() == 0)
                    {
                        _cs.Bo.Add(new Suite(bo_groups[i]));
                        _list = new List<int>(cardList);
                        _list.AddRange(bo_groups[i]);
                        getToHop(listCardSort, _cs, _list, bo_groups, i + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Lists sets of equal value in an ascending hand. Four equal cards give the 4-card set,
        /// its four 3-card subsets and six pairs. Three equal cards give the set and its three
        /// pairs, and two give the pair. Example: 13, 14, 15 give {13,14,15}, {13,14}, {13,15} and
        /// {14,15}. Ascending order is required because only neighbouring cards are compared.
        /// </summary>
        private List<List<int>> GetBoNgang(List<int> LL)
        {
            List<List<int>> boNgang = new List<List<int>>();
            int idx = 0, sz = LL.Count;

            while (idx < sz - 1)
            {
                if (idx <= sz - 4 && CheckPair(LL[idx], LL[idx + 1]) == SuiteType.BO_NGANG
                    && CheckPair(LL[idx], LL[idx + 2]) == SuiteType.BO_NGANG
                    && CheckPair(LL[idx], LL[idx + 3]) == SuiteType.BO_NGANG)
                {
                    boNgang.Add(new List<int>() { LL[idx], LL[idx + 1], LL[idx + 2], LL[idx + 3] });

                    boNgang.Add(new List<int>() { LL[idx], LL[idx + 1], LL[idx + 2] });

                    boNgang.Add(new List<int>() { LL[idx], LL[idx + 1], LL[idx + 3] });

                    boNgang.Add(new List<int>() { LL[idx], LL[idx + 2], LL[idx + 3] });

                    boNgang.Add(new List<int>() { LL[idx + 1], LL[idx + 2], LL[idx + 3] });

                    for (int i = idx; i < idx + 3; i++)
                    {
                        for (int j = i + 1; j < idx + 4; j++)
                        {
                            boNgang.Add(new List<int>() { LL[i], LL[j] });
                        }
                    }

                    idx += 4;
                }
                else if (idx <= sz - 3 && CheckPair(LL[idx], LL[idx + 1]) == SuiteType.BO_NGANG
                    && CheckPair(LL[idx], LL[idx + 2]) == SuiteType.BO_NGANG)
                {
                    boNgang.Add(new List<int>() { LL[idx], LL[idx + 1], LL[idx + 2] });

                    for (int i = idx; i < idx + 2; i++)
                    {
                        for (int j = i + 1; j < idx + 3; j++)
                        {
                            boNgang.Add(new List<int>() { LL[i], LL[j] });
                        }
                    }

                    idx += 3;
                }
                else
                {
                    if (CheckPair(LL[idx], LL[idx + 1]) == SuiteType.BO_NGANG)
                    {
                        boNgang.Add(new List<int>() { LL[idx], LL[idx + 1] });
                    }
                    idx++;
                }
            }

            Debug.Log("------------------------------------------------");
            for (int i = 0; i < boNgang.Count; i++)
            {
                string log = string.Empty;
                for (int j = 0; j < boNgang[i].Count; j++)
                {
                    log += boNgang[i][j] + ",";
                }
                Debug.Log(log);
            }

            return boNgang;
        }

        /// <summary>
        /// Lists runs of three or more consecutive values below 15. Distinct values are taken in
        /// hand order, which is ascending. From each starting value, every length from 3 up to the
        /// end of the consecutive stretch is added; values 3, 4, 5, 6 give 3–5, 3–6 and 4–6.
        /// </summary>
        private List<List<int>> GetBoDoc(List<int> LL)
        {
            List<List<int>> boDocTotal = new List<List<int>>();

            List<int> unique = new List<int>();
            for (int i = 0; i < LL.Count; i++)
            {
                int val = (int)Math.Ceiling((float)LL[i] / 4);
                if (!unique.Contains(val) && val < 15)
                {
                    unique.Add(val);
                }
            }

            // For each starting value the inner loop extends while the values stay consecutive and
            // stops at the first gap.
            for (int i = 0; i < unique.Count - 1; i++)
            {
                List<int> r = new List<int>() { unique[i] };
                for (int j = i + 1; j < unique.Count; j++)
                {
                    if (r[r.Count - 1] + 1 == unique[j])
                    {
                        r.Add(unique[j]);
                        if (r.Count >= 3)
                        {
                            List<int> boDoc = GetBoDocFromValue(r, LL);
                            boDocTotal.Add(boDoc);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }

            return boDocTotal;
        }

        /// <summary>
        /// Picks one card per value. For every value but the last it takes the lowest card of that
        /// value, walking forward. For the last value it takes the highest card of that value.
        /// Example: hand 9, 10, 13, 17, 18 (values 3, 3, 4, 5, 5) with values 3–5 gives 9, 13 and
        /// 18.
        /// </summary>
        private List<int> GetBoDocFromValue(List<int> valueList, List<int> cardList)
        {
            List<int> boDoc = new List<int>();
            int idx = 0;
            for (int i = 0; i < valueList.Count - 1; i++)
            {
                for (int j = idx; j < cardList.Count; j++)
                {
                    int val = (int)Math.Ceiling((float)cardList[j] / 4);
                    if (val == valueList[i])
                    {
                        idx = j + 1;
                        boDoc.Add(cardList[j]);
                        break;
                    }
                }
            }
            for (int i = cardList.Count - 1; i >= 0; i--)
            {
                int val = (int)Math.Ceiling((float)cardList[i] / 4);
                if (val == valueList[valueList.Count - 1])
                {
                    boDoc.Add(cardList[i]);
                    break;
                }
            }

            return boDoc;
        }

        /// <summary>
        /// Builds pair runs from the 2-card entries of tap_bo_ngang. From each starting pair it
        /// appends, in order, a later pair whose value is one above the last appended card, which
        /// takes the first pair entry of each next value. Every length of 6 cards or more is
        /// recorded, and value 15 is never added.
        /// </summary>
        private List<List<int>> GetDoiThong(List<List<int>> tapBoNgang)
        {
            List<List<int>> doiThong = new List<List<int>>();
            for (int i = 0; i < tapBoNgang.Count - 2; i++)
            {
                if (tapBoNgang[i].Count > 2)
                {
                    continue;
                }

                List<int> cards = new List<int>(tapBoNgang[i]);
                for (int j = i + 1; j < tapBoNgang.Count; j++)
                {
                    if (tapBoNgang[j].Count > 2)
                    {
                        continue;
                    }

                    int val1 = (int)Math.Ceiling((float)cards[cards.Count - 1] / 4);
                    int val2 = (int)Math.Ceiling((float)tapBoNgang[j][0] / 4);
                    if (val1 + 1 == val2 && val2 < 15)
                    {
                        cards.AddRange(tapBoNgang[j]);

                        if (cards.Count >= 6)
                        {
                            doiThong.Add(new List<int>(cards));
                        }
                    }
                }
            }
            Debug.Log("------------------------------------------------");

            return doiThong;
        }

        /// <summary>
        /// Relation of two cards by value: the same value gives BO_NGANG, values one apart give
        /// BO_DOC, anything else gives KHONG_BO. Example: 13 and 16 (both value 4) give BO_NGANG;
        /// 12 and 13 (values 3 and 4) give BO_DOC.
        /// </summary>
        private SuiteType CheckPair(int card1, int card2)
        {
            SuiteType result = SuiteType.KHONG_BO;

            int val1 = (int)Math.Ceiling((float)card1 / 4);
            int val2 = (int)Math.Ceiling((float)card2 / 4);
            if (val1 == val2)
            {
                result = SuiteType.BO_NGANG;
            }
            else if (val1 == val2 + 1 || val1 == val2 - 1)
            {
                result = SuiteType.BO_DOC;
            }
            return result;
        }

        /// <summary>
        /// Decides whether cardThrow may be played against the round so far, and what kind of throw
        /// it is. KHONG_DUOC means invalid and BINH_THUONG an ordinary throw; any other value is a
        /// chop that ChatDacBiet prices. Cards compare by raw number, so within one value the
        /// higher number wins.
        /// </summary>
        private ThrowType CanThrow(List<int> cardThrow)
        {
            if (cardThrow.Count == 0)
            {
                return ThrowType.KHONG_DUOC;
            }
            // Leading: any single or any valid combination may be played.
            if (_cardThrowList.Count == 0)
            {
                if (cardThrow.Count == 1)
                {
                    return ThrowType.BINH_THUONG;
                }
                else if (GetPairType(cardThrow) != PairType.RAC)
                {
                    return ThrowType.BINH_THUONG;
                }
            }
            else
            {
                List<int> lastCardThrow = _cardThrowList[_cardThrowList.Count - 1].CardThrow;
                if (lastCardThrow.Count == 1) //tung 1
                {
                    int lastCard = lastCardThrow[0];
                    // Against a single, any higher single is ordinary.
                    if (cardThrow.Count == 1 && cardThrow[0] > lastCard)
                    {
                        return ThrowType.BINH_THUONG;
                    }
                    else if (lastCard > 56)
                    {
                        // Against a single of value 15, a pair run of any length or a four-card
                        // set chops it. The price depends on the beaten card: above 58 gives
                        // CHAT_2_DO, otherwise CHAT_2_DEN. Example: 58 answered with a 3-pair run
                        // gives CHAT_2_DEN.
                        PairType _pt = GetPairType(cardThrow);
                        if (_pt == PairType.DOI_THONG)
                        {
                            if (lastCard > 58)
                            {
                                return ThrowType.CHAT_2_DO;
                            }
                            else
                            {
                                return ThrowType.CHAT_2_DEN;
                            }
                        }
                        else if (_pt == PairType.NGANG && cardThrow.Count == 4)
                        {
                            if (lastCard > 58)
                            {
                                return ThrowType.CHAT_2_DO;
                            }
                            else
                            {
                                return ThrowType.CHAT_2_DEN;
                            }
                        }
                        return ThrowType.KHONG_DUOC;
                    }
                    else if (cardThrow.Count > 1)
                    {
                        return ThrowType.KHONG_DUOC;
                    }
                    else
                    {
                        if (lastCard >= cardThrow[0])
                        {
                            return ThrowType.KHONG_DUOC;
                        }
                        else
                        {
                            return ThrowType.BINH_THUONG;
                        }
                    }
                }
                else
                {
                    PairType lastPairType = GetPairType(lastCardThrow);
                    // Against a value-15 set: nothing beats three or more cards. A pair is chopped
                    // by a 4-pair run or a four-card set, priced by whether both beaten cards are
                    // below 59, both above 58 or mixed. A pair can also be beaten by a set with a
                    // higher top card.
                    if (lastPairType == PairType.NGANG && lastCardThrow[0] > 56) //check chặt bằng 2
                    {
                        if (lastCardThrow.Count >= 3)
                        {
                            return ThrowType.KHONG_DUOC;
                        }
                        else
                        {
                            PairType pairType = GetPairType(cardThrow);
                            if ((pairType == PairType.DOI_THONG && cardThrow.Count == 8)
                                || (pairType == PairType.NGANG && cardThrow.Count == 4))
                            {
                                if (lastCardThrow[0] < 59 && lastCardThrow[1] < 59)
                                {
                                    return ThrowType.CHAT_DOI_2_DEN;
                                }
                                else if (lastCardThrow[0] > 58 && lastCardThrow[1] > 58)
                                {
                                    return ThrowType.CHAT_DOI_2_DO;
                                }
                                else
                                {
                                    return ThrowType.CHAT_DOI_2;
                                }
                            }
                            else if (pairType == PairType.NGANG)
                            {
                                if (lastCardThrow[lastCardThrow.Count - 1] < cardThrow[cardThrow.Count - 1])
                                {
                                    return ThrowType.BINH_THUONG;
                                }
                                else
                                {
                                    return ThrowType.KHONG_DUOC;
                                }
                            }
                            return ThrowType.KHONG_DUOC;
                        }
                    }

                    PairType pairThrow = GetPairType(cardThrow);
                    // Chops of combinations without value 15: a four-card set over a 3-pair run,
                    // and a higher four-card set or any 4-pair run over a four-card set.
                    if (lastPairType == PairType.DOI_THONG && lastCardThrow.Count == 6
                        && pairThrow == PairType.NGANG && cardThrow.Count == 4)
                    {
                        return ThrowType.CHAT_3_DOI_THONG;
                    }
                    else if (lastPairType == PairType.NGANG && lastCardThrow.Count == 4 && pairThrow == PairType.NGANG
                        && cardThrow.Count == 4 && lastCardThrow[lastCardThrow.Count - 1] < cardThrow[cardThrow.Count - 1])
                    {
                        return ThrowType.CHAT_TU_QUY;
                    }
                    else if (lastPairType == PairType.NGANG && lastCardThrow.Count == 4
                        && pairThrow == PairType.DOI_THONG && cardThrow.Count == 8)
                    {
                        return ThrowType.CHAT_TU_QUY;
                    }
                    else if (pairThrow != lastPairType)
                    {
                        return ThrowType.KHONG_DUOC;
                    }
                    else
                    {
                        // Pair run against pair run: fewer pairs is invalid, and more pairs chop
                        // at the CHAT_3_DOI_THONG price. The same number of pairs with a higher
                        // top card chops at the 3- or 4-pair price by length. So one pair run over
                        // another is never an ordinary throw.
                        if (lastPairType == PairType.DOI_THONG)
                        {
                            if (cardThrow.Count < lastCardThrow.Count)
                            {
                                return ThrowType.KHONG_DUOC;
                            }
                            else if (cardThrow.Count > lastCardThrow.Count)
                            {
                                return ThrowType.CHAT_3_DOI_THONG;
                            }
                            else if (lastCardThrow[lastCardThrow.Count - 1] >= cardThrow[cardThrow.Count - 1])
                            {
                                return ThrowType.KHONG_DUOC;
                            }
                            if (lastCardThrow.Count == 6)
                            {
                                return ThrowType.CHAT_3_DOI_THONG;
                            }
                            else
                            {
                                return ThrowType.CHAT_4_DOI_THONG;
                            }
                        }
                        else
                        {
                            // Sets and runs need the same length and a higher top card.
                            if (cardThrow.Count != lastCardThrow.Count)
                            {
                                return ThrowType.KHONG_DUOC;
                            }
                            else if (lastCardThrow[lastCardThrow.Count - 1] >= cardThrow[cardThrow.Count - 1])
                            {
                                return ThrowType.KHONG_DUOC;
                            }
                            return ThrowType.BINH_THUONG;
                        }
                    }
                }
            }
            return ThrowType.KHONG_DUOC;
        }

        /// <summary>
        /// Prices a chop and returns the text shown over it. The price adds to cashChat, so several
        /// chops in one round add up. A chop over a pending one sets biChatde, which doubles the
        /// payment in ClearTurn. Example at GameCash 100: CHAT_DOI_2 adds 100 × (1 + 2) = 300.
        /// </summary>
        private string ChatDacBiet(ThrowType throwType, int playerChatIdx)
        {
            double cashMul = 0;
            string message = string.Empty;
            switch (throwType)
            {
                case ThrowType.CHAT_2_DEN:
                    cashMul = SettingData.GameCash * chat2Den;
                    message = "2 đen";
                    break;
                case ThrowType.CHAT_2_DO:
                    cashMul = SettingData.GameCash * chat2Do;
                    message = "2 đỏ";
                    break;
                case ThrowType.CHAT_3_DOI_THONG:
                    cashMul = SettingData.GameCash * chat3DoiThong;
                    message = "3 đôi thông";
                    break;
                case ThrowType.CHAT_TU_QUY:
                    cashMul = SettingData.GameCash * chatTuQuy;
                    message = "tứ quý";
                    break;
                case ThrowType.CHAT_4_DOI_THONG:
                    cashMul = SettingData.GameCash * chat4DoiThong;
                    message = "4 đôi thông";
                    break;
                case ThrowType.CHAT_DOI_2_DEN:
                    cashMul = SettingData.GameCash * chat2Den * 2;
                    message = "đôi 2 đen";
                    break;
                case ThrowType.CHAT_DOI_2:
                    cashMul = SettingData.GameCash * (chat2Den + chat2Do);
                    message = "đôi 2";
                    break;
                case ThrowType.CHAT_DOI_2_DO:
                    cashMul = SettingData.GameCash * chat2Do * 2;
                    message = "đôi 2 đỏ";
                    break;
                default:
                    break;
            }
            // cashChat is 0 after each ClearTurn, so the flag and the prefix apply from the second
            // chop of a round on.
            if (cashChat > 0)
            {
                biChatde = true;
                message = "chặt đè " + message;
            }
            else
            {
                message = "chặt " + message;
            }
            cashChat += cashMul;
            playerChatIndex = playerChatIdx;
            // The chopped seat owns the throw before the one just recorded, so UpdateThrowHistory
            // must run first and the list must hold at least two entries.
            playerBiChatIndex = _cardThrowList[_cardThrowList.Count - 2].playerIdx;

            // A chop earns the user expChat experience straight away.
            if (playerChatIndex == 0)
            {
                SettingData.UserExp += expChat;
                StartCoroutine(PlayerEarnExp(expChat));
            }
            return message;
        }

        /// <summary>
        /// Empty throws are not recorded, so _cardThrowList only holds real throws.
        /// </summary>
        private void UpdateThrowHistory(Player player, List<int> cardThrow)
        {
            ThrowHistory th = new ThrowHistory();
            th.playerIdx = player.playerIndex;
            th.CardThrow = new List<int>(cardThrow);
            if (cardThrow.Count > 0)
            {
                _cardThrowList.Add(th);
            }
        }

        /// <summary>
        /// Bot roster in five blocks by star level: indexes 0–3 are level 1, 4–6 level 2, 7–10
        /// level 3, 11–13 level 4 and 14–16 level 5. Some entries pass a second text to the Bot
        /// constructor.
        /// </summary>
        private void BotInit()
        {
            _botList = new List<Bot>()
            {
                //begin level
                new Bot("Andrew",           1),
                new Bot("Brian",            1),
                new Bot("Isabella",         1),
                new Bot("Quỳnh Anh",   "QuynhAnh"       ,1),
                //easy level
                new Bot("Arnold",            2),
                new Bot("Ngọc Điệp",  "NgocDiep"       ,2),
                new Bot("Jacob",             2),
                //medium level
                new Bot("Michael",       3),
                new Bot("Diễm My",    "DiemMy"          ,3),
                new Bot("Richard",       3),
                new Bot("Raphael",       3),
                //hard level
                new Bot("Charles",          4),
                new Bot("Vincent",          4),
                new Bot("Kiều Ngân",    "KieuNgan"      ,4),
                //expert level
                new Bot("Julia",             5),
                new Bot("William",           5),
                new Bot("Timothy",           5),
            };
        }

        /// <summary>
        /// Sets up the seats for a fresh table. Seat 0 gets the user's saved name, cash, avatar and
        /// stars, each bot seat gets a different bot from a pool chosen by difficulty, and
        /// curPlayerIndex gets a random first seat. It shows Ready and deals nothing; GameStart
        /// does the dealing.
        /// </summary>
        private void NewGame()
        {
            _btnReady.SetActive(true);
            players[0].SetPlayerInfo(SystemInfo.deviceUniqueIdentifier, "human", SettingData.UserName, SettingData.UserCash, SettingData.UserAvatar, SettingData.UserStar);

            System.Random rnd = new System.Random();
            List<int> botChoose = new List<int>();
            // Pools by difficulty: 1 or lower uses indexes 0–10 (levels 1–3), 2 uses 4–13 (levels
            // 2–4), and higher uses 7–16 (levels 3–5).
            if (SettingData.Difficult <= 1)
            {
                for (int i = 0; i < 11; i++)
                {
                    botChoose.Add(i);
                }
            }
            else if (SettingData.Difficult == 2)
            {
                for (int i = 4; i < 14; i++)
                {
                    botChoose.Add(i);
                }
            }
            else
            {
                for (int i = 7; i < 17; i++)
                {
                    botChoose.Add(i);
                }
            }
            int idx = rnd.Next(0, botChoose.Count);
            if (!SettingData.CheckSolo)
            {
                // Bots start with 0 cash; their wins and losses are only shown.
                players[1].SetPlayerInfo("bot1", "bot1", _botList[botChoose[idx]].Name, 0f, _botList[botChoose[idx]].Avatar, _botList[botChoose[idx]].Star);
                // Removing the drawn index keeps two seats from getting the same bot.
                botChoose.RemoveAt(idx);
                idx = rnd.Next(0, botChoose.Count);
                players[2].SetPlayerInfo("bot2", "bot2", _botList[botChoose[idx]].Name, 0f, _botList[botChoose[idx]].Avatar, _botList[botChoose[idx]].Star);
                botChoose.RemoveAt(idx);
                idx = rnd.Next(0, botChoose.Count);
                players[3].SetPlayerInfo("bot3", "bot3", _botList[botChoose[idx]].Name, 0f, _botList[botChoose[idx]].Avatar, _botList[botChoose[idx]].Star);
                curPlayerIndex = NewRandom.randomInt(0, 3);
            }
            else
            {
                players[1].SetPlayerInfo("bot1", "bot1", _botList[botChoose[idx]].Name, 0f, _botList[botChoose[idx]].Avatar, _botList[botChoose[idx]].Star);
                botChoose.RemoveAt(idx);
                curPlayerIndex = NewRandom.randomInt(0, 1);
            }
        }

        /// <summary>
        /// Stores a hand in progress as JSON in SettingData.SaveGame, and outside play writes an
        /// empty string to the saveGame preference instead. Stored: the turn, the timer, the round
        /// counters, the round's throws, and each seat's pass flag, place, name, avatar, stars and
        /// hand. Groupings are rebuilt by LoadGame, the user's cash comes from settings, and
        /// cashChat and the chop seats are not stored.
        /// </summary>
        public void SaveGame()
        {
            if (_gameState != GameState.DANG_CHOI)
            {
                PlayerPrefs.SetString("saveGame", string.Empty);
                PlayerPrefs.Save();
                return;
            }
            // Numbers and flags are written as strings; LoadGame reads them back with AsInt,
            // AsFloat, AsBool and AsDouble.
            JSONNode g = new JSONClass();

            g.Add("_difficult", SettingData.Difficult.ToString());
            g.Add("_timeRemain", _timeRemain.ToString());
            g.Add("curPlayerIndex", curPlayerIndex.ToString());
            g.Add("_totalPlayer", _totalPlayer.ToString());
            g.Add("_totalBoLuot", _totalBoLuot.ToString());
            g.Add("_totalZeroCards", _totalZeroCards.ToString());
            g.Add("_lastZeroIndex", _lastZeroIndex.ToString());
            g.Add("_lastPlayIndex", _lastPlayIndex.ToString());

            JSONArray arrThrowList = new JSONArray();
            for (int i = 0; i < _cardThrowList.Count; i++)
            {
                JSONNode thl = new JSONClass();
                thl.Add("playerIdx", _cardThrowList[i].playerIdx.ToString());
                JSONArray arrCardThrow = new JSONArray();
                for (int j = 0; j < _cardThrowList[i].CardThrow.Count; j++)
                {
                    arrCardThrow.Add(_cardThrowList[i].CardThrow[j].ToString());
                }
                thl.Add("CardThrow", arrCardThrow);
                arrThrowList.Add(thl);
            }
            g.Add("_cardThrowList", arrThrowList);

            JSONArray arrPlayers = new JSONArray();
            for (int i = 0; i < players.Length; i++)
            {
                JSONNode pl = new JSONClass();

                pl.Add("BoLuot", players[i].BoLuot.ToString());
                pl.Add("ThuHang", players[i].ThuHang.ToString());
                pl.Add("DisplayName", players[i].DisplayName);
                pl.Add("UserAvatar", players[i].UserAvatar);
                pl.Add("UserStar", players[i].UserStar.ToString());

                JSONArray arrCardInHand = new JSONArray();
                for (int j = 0; j < players[i].CardInHand.Count; j++)
                {
                    arrCardInHand.Add(players[i].CardInHand[j].ToString());
                }
                pl.Add("CardInHand", arrCardInHand);

                arrPlayers.Add(pl);
            }
            g.Add("players", arrPlayers);

            SettingData.SaveGame = g.ToString();
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Rebuilds a hand from SettingData.SaveGame, or calls NewGame if the save is empty. The
        /// saved player array must have no more entries than players, so a save from a four-seat
        /// table cannot load into solo. Throws are put back at random spots in the middle, hands
        /// are refilled and regrouped, and the turn resumes with the saved seat.
        /// </summary>
        public void LoadGame()
        {
            string saveGame = SettingData.SaveGame;
            if (string.IsNullOrEmpty(saveGame))
            {
                NewGame();
                return;
            }

            JSONNode g = JSON.Parse(saveGame);

            SettingData.Difficult = g["_difficult"].AsInt;
            _timeRemain = g["_timeRemain"].AsFloat;
            curPlayerIndex = g["curPlayerIndex"].AsInt;
            _totalPlayer = g["_totalPlayer"].AsInt;
            _totalBoLuot = g["_totalBoLuot"].AsInt;
            _totalZeroCards = g["_totalZeroCards"].AsInt;
            _lastZeroIndex = g["_lastZeroIndex"].AsInt;
            _lastPlayIndex = g["_lastPlayIndex"].AsInt;

            _cardThrowList = new List<ThrowHistory>();
            for (int i = 0; i < g["_cardThrowList"].Count; i++)
            {
                JSONNode thl = g["_cardThrowList"][i];
                ThrowHistory th = new ThrowHistory();
                th.playerIdx = thl["playerIdx"].AsInt;
                for (int j = 0; j < thl["CardThrow"].Count; j++)
                {
                    th.CardThrow.Add(thl["CardThrow"][j].AsInt);
                }
                _cardThrowList.Add(th);

                for (int j = 0; j < th.CardThrow.Count; j++)
                {
                    _cardList[th.CardThrow[j] - 9].transform.position = players[th.playerIdx].transform.position;
                    _cardList[th.CardThrow[j] - 9].SetActive(true);
                }
                MoveThrowCardToPos(th.CardThrow, string.Empty);
            }
            // deckRemain is rebuilt from the cards still in hands and then sorted, keeping the
            // ascending order the bots rely on.
            deckRemain = new List<int>();
            for (int i = 0; i < g["players"].Count; i++)
            {
                JSONNode pl = g["players"][i];

                players[i].BoLuot = pl["BoLuot"].AsBool;
                players[i].ThuHang = pl["ThuHang"].AsInt;
                players[i].DisplayName = pl["DisplayName"].Value;
                players[i].UserAvatar = pl["UserAvatar"].Value;
                players[i].UserStar = pl["UserStar"].AsDouble;

                for (int j = 0; j < pl["CardInHand"].Count; j++)
                {
                    players[i].CardInHand.Add(pl["CardInHand"][j].AsInt);
                    deckRemain.Add(pl["CardInHand"][j].AsInt);
                }
                if (i > 0)
                {
                    players[i].ReloadCardNumber(true);
                }
                XepCacBo(players[i].CardInHand, i);
            }
            deckRemain.Sort();
            // Seat 0's name, cash and stars come from current settings, not from the save.
            players[0].SetPlayerInfo(SystemInfo.deviceUniqueIdentifier, "human", SettingData.UserName, SettingData.UserCash, SettingData.UserAvatar, SettingData.UserStar);
            
            for (int i = 0; i < players[0].CardInHand.Count; i++)
            {
                int val = players[0].CardInHand[i];
                _cardList[val - 9].SetActive(true);
                _cardList[val - 9].transform.position = new Vector3(0, 0);
                Card Cr = _cardList[val - 9].GetComponent<Card>();
                Cr.cardState = CardState.IN_USER;
                Cr.inUser = true;
                Cr.wasSelected = false;
            }
            MoveUserCardToPos(0);
            _gameState = GameState.DANG_CHOI;
            // The saved timer value is used as it is; a bot seat acts right away through
            // BotAutoDanhBai.
            if (curPlayerIndex == 0) //player đánh trước
            {
                _btnDanhBai.SetActive(true);
                if (_cardThrowList.Count > 0)
                {
                    _btnBoLuot.SetActive(true);
                }
                Commons.Vibrate();
            }
            else
            {
                BotAutoDanhBai();
            }
        }

        /// <summary>
        /// Index in the sorted hand of the first card of a four-card set, found where a value
        /// equals the value three places later, or -1. Example: 13, 14, 15, 16, 17 (values 4, 4, 4,
        /// 4, 5) gives 0. GetListValue sorts cardList in place.
        /// </summary>
        private int IndexOfTuQuy(List<int> cardList)
        {
            if (cardList.Count < 4)
            {
                return -1;
            }
            List<int> LL = GetListValue(cardList);
            int idx = -1;
            for (int i = 0; i < LL.Count - 3; i++)
            {
                if (LL[i] == LL[i + 3])
                {
                    idx = i;
                    break;
                }
            }
            if (idx >= 0)
            {
                return idx;
            }
            return -1;
        }

        /// <summary>
        /// Indices in the sorted hand of size consecutive pairs starting at or above the first card
        /// above maxValue, or an empty list. It steps back to just before the first card of that
        /// value, then scans, taking one pair per value and starting over at any gap. Example: hand
        /// 13, 14, 17, 18, 21, 22, 23 with size 3 and maxValue 0 gives indices 0–5, cards 13, 14,
        /// 17, 18, 21, 22.
        /// </summary>
        private List<int> ListIndexOfDoiThong(List<int> cardList, int size, int maxValue)
        {
            if (cardList.Count / 2 < size)
            {
                return new List<int>();
            }
            List<int> LL = GetListValue(cardList);
            int idxStart = -1;
            for (int i = 0; i < cardList.Count; i++)
            {
                if (cardList[i] > maxValue)
                {
                    idxStart = i;
                    break;
                }
            }

            if (idxStart < 0)
            {
                return new List<int>();
            }

            int startIdx = idxStart;
            if (startIdx < 0)
            {
                startIdx = 0;
            }
            else
            {
                while (startIdx > 0)
                {
                    if (LL[startIdx] == LL[idxStart])
                    {
                        startIdx--;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            if (startIdx + size * 2 > LL.Count)
            {
                return new List<int>();
            }

            List<int> cardIndex = new List<int>();
            for (int i = startIdx; i < LL.Count - 1; i++)
            {
                if (cardIndex.Count == size * 2)
                {
                    break;
                }
                if (LL[i] == LL[i + 1])
                {
                    if (cardIndex.Count > 0 && LL[cardIndex[cardIndex.Count - 1]] + 1 < LL[i])
                    {
                        cardIndex.Clear();
                    }
                    cardIndex.Add(i);
                    cardIndex.Add(i + 1);
                    i += 1;
                    // Skips further cards of the value just taken, so a three- or four-card set
                    // gives one pair.
                    for (; i < LL.Count - 1; i++)
                    {
                        if (LL[cardIndex[cardIndex.Count - 1]] == LL[i + 1])
                        {

                        }
                        else
                        {
                            break;
                        }
                    }
                }
                else
                {
                    cardIndex.Clear();
                    if (i + size * 2 > LL.Count)
                    {
                        break;
                    }
                }
            }

            if (cardIndex.Count < size * 2)
            {
                return new List<int>();
            }

            // When the chosen top card is below the first card above maxValue, the last index is
            // replaced by idxStart.
            if (cardList[cardIndex[cardIndex.Count - 1]] < cardList[idxStart])
            {
                cardIndex[cardIndex.Count - 1] = idxStart;
            }

            return cardIndex;
        }

        /// <summary>
        /// Indices in the sorted hand of a run of size consecutive values, or an empty list; cards
        /// of value 15 cannot be in it. Example: hand 9, 13, 14, 17, 21 with size 3 and maxValue 18
        /// starts at 21 (value 6), steps back to the cards of value 4 and returns indices 1, 3, 4,
        /// which are cards 13, 17 and 21.
        /// </summary>
        private List<int> ListIndexOfDoc(List<int> cardList, int size, int maxValue)
        {
            if (cardList.Count < size)
            {
                return new List<int>();
            }
            List<int> LL = GetListValue(cardList);
            int idxStart = -1;
            for (int i = 0; i < cardList.Count; i++)
            {
                if (cardList[i] > maxValue && cardList[i] < 57)
                {
                    idxStart = i;
                    break;
                }
            }

            if (idxStart < 0)
            {
                return new List<int>();
            }

            int startIdx = idxStart;
            if (startIdx < 0)
            {
                startIdx = 0;
            }
            else
            {
                while (startIdx > 0)
                {
                    if (LL[startIdx] >= LL[idxStart] - size + 1)
                    {
                        startIdx--;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            if (LL[startIdx] <= LL[idxStart] - size)
            {
                startIdx++;
            }

            if (startIdx + size > LL.Count)
            {
                return new List<int>();
            }

            List<int> cardIndex = new List<int>() { startIdx };
            for (int i = startIdx; i < LL.Count - 1; i++)
            {
                if (cardIndex.Count == size)
                {
                    break;
                }
                if (LL[i] + 1 == LL[i + 1])
                {
                    cardIndex.Add(i + 1);
                }
                else
                {
                    if (LL[i] == LL[i + 1])
                    {
                        continue;
                    }
                    else
                    {
                        cardIndex = new List<int>() { i + 1 };
                        if (i + size > LL.Count)
                        {
                            break;
                        }
                    }
                }
            }

            // A run ending at value 15 is rejected.
            if (cardIndex.Count < size || LL[cardIndex[cardIndex.Count - 1]] == 15)
            {
                return new List<int>();
            }

            if (cardList[cardIndex[cardIndex.Count - 1]] < cardList[idxStart])
            {
                cardIndex[cardIndex.Count - 1] = idxStart;
            }
            return cardIndex;
        }

        /// <summary>
        /// Indices in the sorted hand of size cards of one value, or an empty list. Example: last
        /// pair 13, 15 (maxValue 15) against hand 14, 16 gives indices 0, 1, because 16 beats 15
        /// although both pairs have value 4.
        /// </summary>
        private List<int> ListIndexOfNgang(List<int> cardList, int size, int maxValue)
        {
            if (cardList.Count < size)
            {
                return new List<int>();
            }
            List<int> LL = GetListValue(cardList);
            int idxStart = -1;
            for (int i = 0; i < cardList.Count; i++)
            {
                if (cardList[i] > maxValue)
                {
                    idxStart = i;
                    break;
                }
            }

            if (idxStart < 0)
            {
                return new List<int>();
            }

            int startIdx = idxStart - 1;
            if (startIdx < 0)
            {
                startIdx = 0;
            }
            else
            {
                while (startIdx > 0)
                {
                    if (LL[startIdx] == LL[idxStart])
                    {
                        startIdx--;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            if (startIdx + size > LL.Count)
            {
                return new List<int>();
            }

            int idxTarget = -1;
            for (int i = startIdx; i < LL.Count - size + 1; i++)
            {
                if (LL[i] == LL[i + size - 1])
                {
                    idxTarget = i;
                    break;
                }
            }

            if (idxTarget < 0)
            {
                return new List<int>();
            }

            List<int> cardIndex = new List<int>();
            for (int i = 0; i < size; i++)
            {
                cardIndex.Add(i + idxTarget);
            }

            // When the set found tops out below the first card above maxValue, the last index is
            // replaced by idxStart.
            if (cardList[cardIndex[cardIndex.Count - 1]] < cardList[idxStart])
            {
                cardIndex[cardIndex.Count - 1] = idxStart;
            }
            return cardIndex;
        }
        /// <summary>
        /// Moves curPlayerIndex to the next seat that has not passed and still has cards, checking
        /// every seat once and the current seat last. If none qualifies, the lead goes back to
        /// _lastPlayIndex. When that is -1 because the last thrower went out, the lead goes to the
        /// first seat after _lastZeroIndex that still holds cards. Callers treat getting the same
        /// seat back as the end of the round.
        /// </summary>
        private void NextPlayer()
        {
            int nextPl = NextPlayer(curPlayerIndex);
            
            for(int i = 0; i < players.Length; i++)
            {
                if(!players[nextPl].BoLuot && players[nextPl].CardInHand.Count > 0)
                {
                    curPlayerIndex = nextPl;
                    return;
                }
                nextPl = NextPlayer(nextPl);
            }

            if (_lastPlayIndex != -1)
            {
                curPlayerIndex = _lastPlayIndex;
                return;
            }

            // At least one seat must hold cards for this loop to stop.
            int idx = NextPlayer(_lastZeroIndex);

            while (players[idx].CardInHand.Count == 0)
            {
                idx = NextPlayer(idx);
            }

            curPlayerIndex = idx;
        }

        /// <summary>
        /// Next seat index, wrapping from the last seat back to 0.
        /// </summary>
        private int NextPlayer(int plIdx)
        {
            int idx = plIdx + 1;
            if (idx > players.Length - 1)
            {
                idx = 0;
            }
            return idx;
        }

        /// <summary>
        /// Hides all 52 card objects and moves them to the origin.
        /// </summary>
        public void ClearBoard()
        {
            for (int i = 0; i < 52; i++)
            {
                _cardList[i].transform.position = new Vector3(0, 0);
                _cardList[i].SetActive(false);
            }
        }

        /// <summary>
        /// Lays out a seat's hand. Seat 0 is fanned across the bottom at scale 2.5, and its cards
        /// must already be active. Other seats are shown in a row with 0.4 spacing centred on the
        /// seat, shifted 1.5 left for seat 1 and 1.5 right for seat 3, and each of their cards is
        /// activated, which reveals the hand.
        /// </summary>
        public void MoveUserCardToPos(int playerIndex)
        {
            Vector3 scale = new Vector3(1.3f, 1.3f);
            float otherApart = 0.4f;
            switch (playerIndex)
            {
                case 0: //bottom
                    scale = new Vector3(2.5f, 2.5f);
                    int total = players[0].CardInHand.Count;
                    // Spreads the hand over 14 units, capped at 1.4: 13 cards give 14 / 12 ≈ 1.17,
                    // and 5 cards would give 3.5 and are capped. With one card, the float division
                    // by 0 gives infinity, which the cap also turns into 1.4.
                    float apart = 14f / (total - 1);
                    if (apart > 1.4f)
                    {
                        apart = 1.4f;
                    }
                    Vector3 startPos = new Vector3(-7f, -2.8f);
                    for (int i = 0; i < total; i++)
                    {
                        int v = players[0].CardInHand[i];
                        _cardList[v - 9].transform.localScale = scale;
                        _cardList[v - 9].GetComponent<Card>().orderInLayer = i;
                        Card Cr = _cardList[v - 9].GetComponent<Card>();
                        // A selected card sits 0.5 higher; that offset is how a selection is
                        // shown.
                        if (!Cr.wasSelected)
                        {
                            Cr.MoveCard(startPos, scale, false);
                        }
                        else
                        {
                            Cr.MoveCard(new Vector3(startPos.x, startPos.y + 0.5f), scale, false);
                        }
                        startPos.x += apart;
                    }
                    break;
                case 1: //giữa phải
                    startPos = Commons.CenterPosOfRectTransform(players[playerIndex].GetComponent<RectTransform>());
                    // Starts half the row's width left of centre: with 13 cards that is 12 × 0.4 /
                    // 2 = 2.4, plus 1.5 for this seat.
                    startPos.x -= (players[playerIndex].CardInHand.Count - 1) * otherApart / 2 + 1.5f;
                    for (int i = 0; i < players[playerIndex].CardInHand.Count; i++)
                    {
                        int v = players[playerIndex].CardInHand[i];
                        _cardList[v - 9].SetActive(true);
                        _cardList[v - 9].transform.localScale = scale;
                        _cardList[v - 9].GetComponent<Card>().orderInLayer = i;
                        Card Cr = _cardList[v - 9].GetComponent<Card>();
                        Cr.MoveCard(startPos, scale, false);
                        startPos.x += otherApart;
                    }
                    break;
                case 3: //giữa trái
                    startPos = Commons.CenterPosOfRectTransform(players[playerIndex].GetComponent<RectTransform>());
                    startPos.x -= (players[playerIndex].CardInHand.Count - 1) * otherApart / 2 - 1.5f;
                    for (int i = 0; i < players[playerIndex].CardInHand.Count; i++)
                    {
                        int v = players[playerIndex].CardInHand[i];
                        _cardList[v - 9].SetActive(true);
                        _cardList[v - 9].transform.localScale = scale;
                        _cardList[v - 9].GetComponent<Card>().orderInLayer = i;
                        Card Cr = _cardList[v - 9].GetComponent<Card>();
                        Cr.MoveCard(startPos, scale, false);
                        startPos.x += otherApart;
                    }
                    break;
                case 2: //top
                    startPos = Commons.CenterPosOfRectTransform(players[playerIndex].GetComponent<RectTransform>());
                    startPos.x -= (players[playerIndex].CardInHand.Count - 1) * otherApart / 2;

                    for (int i = 0; i < players[playerIndex].CardInHand.Count; i++)
                    {
                        int v = players[playerIndex].CardInHand[i];
                        _cardList[v - 9].SetActive(true);
                        _cardList[v - 9].transform.localScale = scale;
                        _cardList[v - 9].GetComponent<Card>().orderInLayer = i;
                        Card Cr = _cardList[v - 9].GetComponent<Card>();
                        Cr.MoveCard(startPos, scale, false);
                        startPos.x += otherApart;
                    }
                    break;
            }
        }
        //di chuyển bài đánh ra vào giửa bàn
        private void MoveThrowCardToPos(List<int> cardThrow, string message)
        {
            // Lays a throw out in a row at a random spot in the middle of the table. Each throw's
            // sorting order starts 20 above the previous one, so later throws draw on top; this
            // relies on the throw already being in _cardThrowList.
            float apart = 0.6f;
            Vector3 scale = new Vector3(1.2f, 1.2f);
            Vector3 startPos = new Vector3(UnityEngine.Random.Range(-2f, 0f), UnityEngine.Random.Range(-0.5f, 1f));
            int order = (_cardThrowList.Count - 1) * 20;

            // GetPairType sorts cardThrow in place, so the cards are laid out in ascending order.
            if (GetPairType(cardThrow) == PairType.DOC && cardThrow[cardThrow.Count - 1] > 56)
            {
                while (cardThrow[cardThrow.Count - 1] > 52)
                {
                    int val = cardThrow[cardThrow.Count - 1];
                    cardThrow.RemoveAt(cardThrow.Count - 1);
                    cardThrow.Insert(0, val);
                }
            }
            for (int i = 0; i < cardThrow.Count; i++)
            {
                int v = cardThrow[i];
                _cardList[v - 9].transform.localScale = scale;
                _cardList[v - 9].GetComponent<Card>().orderInLayer = order + i;
                Card Cr = _cardList[v - 9].GetComponent<Card>();
                Cr.MoveCard(startPos, scale, false);
                startPos.x += apart;
            }
            // The chop text floats from near the row. With three cards starting at x, the loop
            // leaves startPos.x at x + 1.8 and this line moves it to x + 1.2.
            if (message.Length > 0)
            {
                startPos.x -= (cardThrow.Count - 1) * apart / 2;
                StartCoroutine(TextFallDown(message, startPos));
            }
        }

        //board's animation
        private IEnumerator MoveBaiUpToPlayer(int playerIndex)
        {
            // Animates one card back from the table centre toward a seat, then refreshes a bot's
            // shown card count. Each deal step starts one of these, so they run alongside the
            // deal. Offsets are in local units per seat; in solo, seat 1 uses the offset that seat
            // 2 uses at a four-seat table.
            GameObject goBaiUp = (GameObject)Instantiate(Resources.Load("Prefaps/BaiUp"));
            goBaiUp.transform.SetParent(deckHolder.transform);
            goBaiUp.transform.position = Vector3.zero;
            goBaiUp.transform.localScale = Vector3.one;

            Vector3 newPos;
            switch (playerIndex)
            {
                case 0:
                    newPos = new Vector3(players[playerIndex].transform.localPosition.x - 400, players[playerIndex].transform.localPosition.y);
                    break;
                case 1:
                    if (!SettingData.CheckSolo)
                    {
                        newPos = new Vector3(players[playerIndex].transform.localPosition.x - 100, players[playerIndex].transform.localPosition.y);
                    }
                    else
                    {
                        newPos = new Vector3(players[playerIndex].transform.localPosition.x + 58, players[playerIndex].transform.localPosition.y - 43);
                    }
                    break;
                case 3:
                    newPos = new Vector3(players[playerIndex].transform.localPosition.x + 100, players[playerIndex].transform.localPosition.y);
                    break;
                case 2:
                    newPos = new Vector3(players[playerIndex].transform.localPosition.x + 58, players[playerIndex].transform.localPosition.y - 43);
                    break;
                default:
                    newPos = new Vector3(players[playerIndex].transform.localPosition.x - 400, players[playerIndex].transform.localPosition.y);
                    break;
            }
            yield return StartCoroutine(Commons.MoveObjectToLocalPos(goBaiUp, newPos, true, Vector3.one, 0.3f, false, true, 0f));

            if (playerIndex > 0)
            {
                players[playerIndex].ReloadCardNumber(true);
            }
        }

        //my tool
        private PairType GetPairType(List<int> cardList)
        {
            // Classifies a multi-card throw as NGANG (2–4 cards of one value), DOI_THONG (three or
            // more consecutive pairs), DOC (three or more consecutive values) or RAC. A single
            // card is RAC here, so callers handle singles first. Value 15 may appear in a set but
            // not in a run or a pair run.
            if (cardList.Count == 1)
            {
                return PairType.RAC;
            }
            // GetListValue sorts cardList in place, and the caller sees the new order.
            List<int> listValue = GetListValue(cardList);
            if (listValue[0] == listValue[1])
            {
                // An even count of 6 or more that starts with a pair is checked as a pair run. Two
                // or four cards go to the set branch, so 13, 14, 17, 18 (values 4, 4, 5, 5) is
                // RAC.
                if (listValue.Count >= 6 && listValue.Count % 2 == 0) //ĐÔI THÔNG
                {
                    if (listValue[listValue.Count - 1] == 15)
                    {
                        return PairType.RAC;
                    }

                    for (int i = 0; i < listValue.Count / 2; i++)
                    {
                        if (listValue[i * 2] != listValue[i * 2 + 1])
                        {
                            return PairType.RAC;
                        }

                        // Each pair must be one value above the pair before it.
                        if ((i + 1) * 2 < listValue.Count && listValue[i * 2] + 1 != listValue[(i + 1) * 2])
                        {
                            return PairType.RAC;
                        }
                    }
                    return PairType.DOI_THONG;
                }
                else //BỘ NGANG
                {
                    if (listValue.Count > 4)
                    {
                        return PairType.RAC;
                    }
                    else if (listValue.Count == 3 && listValue[0] != listValue[2])
                    {
                        return PairType.RAC;
                    }
                    else if (listValue.Count == 4)
                    {
                        if (listValue[0] != listValue[2] || listValue[0] != listValue[3])
                        {
                            return PairType.RAC;
                        }
                    }
                    return PairType.NGANG;
                }
            }
            else //BỘ DỌC
            {
                // A run needs three or more cards, so two cards with different values are RAC.
                // Example: 9, 13, 17 (values 3, 4, 5) is DOC.
                if (listValue[listValue.Count - 1] == 15 || listValue.Count == 2)
                {
                    return PairType.RAC;
                }

                for (int i = 0; i < listValue.Count - 1; i++)
                {
                    if (listValue[i] + 1 != listValue[i + 1])
                    {
                        return PairType.RAC;
                    }
                }
                return PairType.DOC;
            }
        }

        /// <summary>
        /// Card values as ceil(card / 4), after sorting cardList in place: 9 and 12 give 3, 13
        /// gives 4, 56 gives 14, and 57 to 60 give 15.
        /// </summary>
        private List<int> GetListValue(List<int> cardList)
        {
            cardList.Sort();
            List<int> rs = new List<int>();
            for (int i = 0; i < cardList.Count; i++)
            {
                int val = (int)Math.Ceiling((float)cardList[i] / 4);
                rs.Add(val);
            }
            return rs;
        }

        /// <summary>
        /// Floats a "+N exp" text up from seat 0 after one second; 0 or less shows nothing. It
        /// needs an object tagged MessageManager in the scene.
        /// </summary>
        private IEnumerator PlayerEarnExp(float exp)
        {
            if (exp <= 0)
            {
                yield break;
            }

            yield return new WaitForSeconds(1);

            GameObject playerExp = (GameObject)Instantiate(Resources.Load("Prefaps/GameExp"));
            playerExp.GetComponent<Text>().text = string.Format("+{0:N0} exp", exp);
            playerExp.transform.position = Commons.CenterPosOfRectTransform(players[0].GetComponent<RectTransform>());
            GameObject messageManager = GameObject.FindGameObjectWithTag("MessageManager");
            playerExp.transform.SetParent(messageManager.transform);
            playerExp.transform.localPosition = new Vector3(playerExp.transform.localPosition.x, playerExp.transform.localPosition.y + 10);
            Vector3 newPos = new Vector3(playerExp.transform.localPosition.x, playerExp.transform.localPosition.y + 40);
            playerExp.transform.localScale = new Vector3(1, 1, 1);
            StartCoroutine(Commons.MoveObjectToLocalPos(playerExp, newPos, new Vector3(1, 1), 2f, true, true, 1f));

        }
        
        //affect
        private void ShowCashAffect(int playerIndex, string messageAffect, double cashAffect)
        {
            // A positive amount uses a gain effect and, for the user, the win sound. Zero or a
            // negative amount uses the BET effect for the user and the lose sound. ClearTurn, the
            // caller here, passes an empty text, so only the sound and the amount appear.
            if (cashAffect > 0)
            {
                if (messageAffect.Length > 0)
                {
                    if (_gameState == GameState.KET_THUC)
                    {
                        players[playerIndex].ShowAffect(messageAffect, PlayerAffectType.NHAT);
                    }
                    else
                    {
                        players[playerIndex].ShowAffect(messageAffect, PlayerAffectType.EARN_CASH);
                    }
                }
                if (playerIndex == 0)
                {
                    goSetting.GetComponent<SettingManager>().SoundPlay(Audios.AUDIO_WINNER);
                }
            }
            else
            {
                if (messageAffect.Length > 0)
                {
                    if (playerIndex == 0)
                    {
                        players[playerIndex].ShowAffect(messageAffect, PlayerAffectType.BET);
                    }
                    else
                    {
                        players[playerIndex].ShowAffect(messageAffect, PlayerAffectType.NOTHING);
                    }
                }
                if (playerIndex == 0)
                {
                    goSetting.GetComponent<SettingManager>().SoundPlay(Audios.AUDIO_LOSE);
                }
            }
            players[playerIndex].ShowCashAffect(cashAffect);
        }

        public void ShowModal(string msg)
        {
            dialogBox.Show("Thông báo", msg);
        }
        private void PublicMessage(string msg)
        {
            Vector3 pos = new Vector3(0, 4);
            StartCoroutine(Commons.ShowMessage(msg, pos, 3f));
        }
        
        /// <summary>
        /// After 0.1 s, creates a text from the WonCash prefab at pos under the MessageManager
        /// object and hands it to Commons.MoveObjectToPos.
        /// </summary>
        private IEnumerator TextFallDown(string msg, Vector3 pos)
        {
            yield return new WaitForSeconds(0.1f);
            GameObject gmMessage = (GameObject)Instantiate(Resources.Load("Prefaps/WonCash"));
            gmMessage.GetComponent<Text>().text = msg;
            gmMessage.transform.position = pos;
            GameObject messageManager = GameObject.FindGameObjectWithTag("MessageManager");
            gmMessage.transform.SetParent(messageManager.transform);
            gmMessage.transform.localScale = new Vector3(48f, 48f);
            StartCoroutine(Commons.MoveObjectToPos(gmMessage, pos, new Vector3(2f, 2f), 1f, true, true, 1f));
        }

        /// <summary>
        /// Saves, then loads the Home scene. At the end of a hand _gameState is KET_THUC, so
        /// SaveGame writes the empty string; in the middle of a hand it stores the hand for
        /// LoadGame.
        /// </summary>
        public void PlayerLeaveRoom()
        {
            goSetting.GetComponent<SettingManager>().SoundPlay(Audios.AUDIO_BUTTON_CLICK);
            SaveGame();
            Commons.LoadScene("Home");
        }

        #region admob

        /// <summary>
        /// Sets up interstitial ads once per scene: registers the event handler before
        /// initialisation, sets targeting keywords and preloads the first ad.
        /// </summary>
        private void initAdmob()
        {
            ad = admob.Admob.Instance();
            ad.interstitialEventHandler += onInterstitialEvent;

            ad.initAdmob("", Constants.ADMOB_KEY);

            //set keywords to admob
            String[] keywords = { "game", "cards", "tlmn offline", "tien len mien nam offline", "syrevia", "calvotor" };
            ad.setKeywords(keywords);
            Debug.Log("admob inited -------------");
            ad.loadInterstitial();
        }

        /// <summary>
        /// Each closed ad triggers loading the next one, so showAd can find one ready after a later
        /// hand.
        /// </summary>
        void onInterstitialEvent(string eventName, string msg)
        {
            if (eventName == admob.AdmobEvent.onAdClosed)
            {
                ad.loadInterstitial();
            }
        }

        /// <summary>
        /// Shows an ad only if one has loaded; otherwise the end of the hand goes on without it.
        /// </summary>
        void showAd()
        {
            if (!ad.isInterstitialReady())
            {
                return;
            }
            ad.showInterstitial();
        }

        #endregion

        #endregion
    }
}
