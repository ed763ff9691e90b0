/*
 * Shows one playing card and handles input on it. Assigning cardNumber loads the rank and suit
 * sprites from one sheet. The mouse handlers let the player's own cards toggle selection on a
 * short click, or reorder the hand when dropped on another card. Both outcomes then call
 * MoveUserCardToPos(0) on the GameManager, found by tag, to lay the hand out again, and a reorder
 * also rewrites the first player's CardInHand. MoveCard keeps one movement coroutine running at a
 * time and can destroy the card on arrival.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.EventSystems;
using System;
using System.Collections;

namespace Syrevia.TLMN{
    public class Card : MonoBehaviour
    {
        Vector3 screenPoint;
        Vector3 offset;
        Vector3 curScreenPoint;
        Vector3 curPosition;
        Vector3 oldPosition;
        public Image So, HoaNho, HoaTo, Anh;
        private int _cardNumber;
        private int _orderInLayer;
        public CardState cardState;
        /// <summary>
        /// Only cards with this set react to the mouse handlers.
        /// </summary>
        public bool inUser;
        /// <summary>
        /// Set on cards chosen to be played; whether any card in the hand has it set decides if the
        /// clear-selection button shows.
        /// </summary>
        public bool wasSelected;

        /// <summary>
        /// The running movement coroutine, kept so MoveCard can stop it before starting another.
        /// </summary>
        Coroutine _coroutine = null;

        public int cardNumber
        {
            get
            {
                return _cardNumber;
            }
            set
            {
                _cardNumber = value;
                LoadCard();
            }
        }

        public int orderInLayer
        {
            set
            {
                // Also sets the sibling index; the drag handler sets 999 while a card is being
                // moved.
                _orderInLayer = value;
                this.transform.SetSiblingIndex(value);
            }
            get
            {
                return _orderInLayer;
            }
        }

        private void LoadCard()
        {
            // Suit is cardNumber mod 4; sChat becomes the suit sprite prefix and dChat the colour
            // suffix of the rank sprite name.
            int chat = _cardNumber % 4;
            string sChat = string.Empty, dChat = string.Empty;
            #region "Hoa"
            switch (chat)
            {
                case 0:
                    sChat = "co";
                    dChat = "do";
                    break;
                case 1:
                    sChat = "bich";
                    dChat = "den";
                    break;
                case 2:
                    sChat = "tep";
                    dChat = "den";
                    break;
                case 3:
                    sChat = "ro";
                    dChat = "do";
                    break;
            }
            #endregion

            #region "So"
            // Rank is ceil(cardNumber / 4), and anything above 13 drops by 13 once. For example, 9
            // gives ceil(2.25) = 3 with suit 1, so the sprite is "3den"; 56 gives 14, then 1, with
            // suit 0, so the sprite is "atdo".
            int so = (int)System.Math.Ceiling((double)_cardNumber / 4);
            if (so > 13)
                so -= 13;
            string sSo = string.Empty;
            switch (so)
            {
                case 1: //1
                    sSo = string.Format("at{0}", dChat);
                    break;
                case 2://2
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                    sSo = string.Format("{0}{1}", so, dChat);
                    break;
                case 11://J
                    sSo = string.Format("j{0}", dChat);
                    break;
                case 12://Q
                    sSo = string.Format("q{0}", dChat);
                    break;
                case 13://K
                    sSo = string.Format("k{0}", dChat);
                    break;
            }
            #endregion
            // Every sprite is looked up by name in one sheet.
            So.sprite = Resources.LoadAll<Sprite>("Sprites/Cards/quanbai").FirstOrDefault(p => p.name.Equals(sSo));
            HoaNho.sprite = Resources.LoadAll<Sprite>("Sprites/Cards/quanbai").FirstOrDefault(p => p.name.Equals(sChat + "be"));
            // Ranks 1 to 10 show the large suit icon and hide the face picture; J, Q and K hide
            // the large icon and load a face picture named "quan" plus the rank sprite name.
            if (so < 11)
            {
                HoaTo.sprite = Resources.LoadAll<Sprite>("Sprites/Cards/quanbai").FirstOrDefault(p => p.name.Equals(sChat + "to"));
                this.Anh.gameObject.SetActive(false);
            }
            else
            {
                this.HoaTo.gameObject.SetActive(false);
                this.Anh.sprite = Resources.LoadAll<Sprite>("Sprites/Cards/quanbai").FirstOrDefault(p => p.name.Equals("quan" + sSo));
            }
        }

        public void MouseDown()
        {
            // OnMouseDown
            if (inUser == false)
                return;
            // Stores the start position and the card-to-pointer offset in world space, so dragging
            // keeps the grab point under the pointer and MouseUp can measure how far the card
            // moved.
            oldPosition = this.gameObject.transform.position;
            offset = this.gameObject.transform.position -
                    Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        public void MouseDrag()
        {
            // OnMouseDrag
            if (inUser == false)
                return;
            if (orderInLayer != 999)
                orderInLayer = 999;
            transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition) + offset;
        }

        public void MouseUp()
        {
            // OnMouseUp
            if (inUser == false)
                return;
            curPosition = (Camera.main.ScreenToWorldPoint(Input.mousePosition) + offset);
            // A release within 1.5 world units of the start on both axes, bounds included, is a
            // click and toggles selection; anything farther is a reorder. From (0, 0), a release
            // at (1.2, -0.8) selects, while one at (2, 0) swaps.
            if ((oldPosition.x <= curPosition.x && oldPosition.x + 1.5f >= curPosition.x) || (oldPosition.x >= curPosition.x && oldPosition.x - 1.5f <= curPosition.x))
            {
                if ((oldPosition.y <= curPosition.y && oldPosition.y + 1.5f >= curPosition.y) || (oldPosition.y >= curPosition.y && oldPosition.y - 1.5f <= curPosition.y))
                {
                    SelectCardForThrow();
                }
                else
                {
                    SwapCard();
                }
            }
            else
            {
                SwapCard();
            }
        }

        /// <summary>
        /// Toggles this card's selection and lays the hand out again. Selecting shows the
        /// clear-selection button; deselecting keeps it shown only if another card in the hand is
        /// still selected.
        /// </summary>
        private void SelectCardForThrow(){
            GameManager gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
            if (wasSelected == false)
            {
                wasSelected = true;
                gm.MoveUserCardToPos(0);
                gm._btnBoChon.SetActive(true);
            }
            else
            {
                wasSelected = false;
                gm.MoveUserCardToPos(0);
                for (int i = 0; i < gm.players[0].CardInHand.Count; i++)
                {
                    int c = gm.players[0].CardInHand[i];
                    Card card = gm._cardList[c - 9].GetComponent<Card>();
                    if (card.wasSelected == true)
                    {
                        gm._btnBoChon.SetActive(true);
                        return;
                    }
                }
                gm._btnBoChon.SetActive(false);
            }
        }

        /// <summary>
        /// Moves this card to the slot of the first card its rectangle overlaps and shifts the
        /// cards between by one; every selection is cleared along the way, and so the
        /// clear-selection button is hidden.
        /// </summary>
        private void SwapCard()
        {
            int idxSelected = -1;
            int cSelected = -1;
            int idxOverlap = -1;
            bool overlaped = false;
            GameManager gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
            int length = gm.players[0].CardInHand.Count;
            // If x decreased, the scan runs from the last index down, otherwise from the first
            // index up, so the target is the highest or lowest index among the overlapped cards.
            if (oldPosition.x > curPosition.x)
            {
                // Forward
                for (int i = length - 1; i >= 0; i--)
                {
                    int c = gm.players[0].CardInHand[i];
                    Card card = gm._cardList[c - 9].GetComponent<Card>();
                    card.wasSelected = false;
                    // The dragged card is matched by GameObject name, not by reference.
                    if (this.name == card.name)
                    {
                        idxSelected = i;
                        cSelected = c;
                    }
                    else if (getRealRect(this.gameObject.GetComponent<RectTransform>()).Overlaps(getRealRect(card.gameObject.GetComponent<RectTransform>())) && !overlaped)
                    {
                        idxOverlap = i;
                        overlaped = true;
                    }
                }
            }
            else
            {
                // Backward
                for (int i = 0; i < length; i++)
                {
                    int c = gm.players[0].CardInHand[i];
                    Card card = gm._cardList[c - 9].GetComponent<Card>();
                    card.wasSelected = false;
                    if (this.name == card.name)
                    {
                        idxSelected = i;
                        cSelected = c;
                    }
                    else if (getRealRect(this.gameObject.GetComponent<RectTransform>()).Overlaps(getRealRect(card.gameObject.GetComponent<RectTransform>())) && !overlaped)
                    {
                        idxOverlap = i;
                        overlaped = true;
                    }
                }
            }

            // With no overlap the order stays the same, and the closing layout call returns the
            // card to its slot.
            if (overlaped)
            {
                // Cards between the two slots shift one step toward the old slot. In [a, b, c, d],
                // dropping a (0) on c (2) gives [b, c, a, d], and dropping d (3) on b (1) gives
                // [a, d, b, c].
                if (idxSelected < idxOverlap)
                {
                    for (int i = idxSelected; i < idxOverlap; i++)
                    {
                        gm.players[0].CardInHand[i] = gm.players[0].CardInHand[i + 1];
                    }
                    gm.players[0].CardInHand[idxOverlap] = cSelected;
                }
                else
                {
                    for (int i = idxSelected; i > idxOverlap; i--)
                    {
                        gm.players[0].CardInHand[i] = gm.players[0].CardInHand[i - 1];
                    }
                    gm.players[0].CardInHand[idxOverlap] = cSelected;
                }
            }
            gm._btnBoChon.SetActive(false);
            gm.MoveUserCardToPos(0);
        }

        /// <summary>
        /// Builds a world-space Rect from corners 0 and 2 of GetWorldCorners, the bottom-left and
        /// top-right, so cards are compared in one space whatever their parents are.
        /// </summary>
        private Rect getRealRect(RectTransform rt){
            Vector3[] v = new Vector3[4];
            rt.GetWorldCorners(v);

            return new Rect (v[0].x, v[0].y, v[2].x-v[0].x, v[2].y-v[0].y);
        }

        public void MoveCard(Vector3 newPos, Vector3 newScale, bool isDestroy)
        {
            // Stopping the earlier coroutine keeps two moves from driving the same transform.
            if (_coroutine != null)
                StopCoroutine(_coroutine);
            _coroutine = StartCoroutine(moveCard(newPos, newScale, isDestroy));
        }

        private IEnumerator moveCard(Vector3 newPos, Vector3 newScale, bool isDestroy){
            float timeSinceStarted = 0f;

            while (true)
            {
                timeSinceStarted += Time.deltaTime;
                // Lerp runs from the current position, with t as the total elapsed time, so each
                // frame covers a growing share of the remaining gap. Lerp clamps t at 1, so by one
                // second the card sits exactly on newPos and the loop ends.
                transform.position = Vector3.Lerp(transform.position, newPos, timeSinceStarted);
                transform.localScale = Vector3.Lerp(transform.localScale, newScale, timeSinceStarted);
                if (transform.position == newPos)
                {
                    if (isDestroy)
                    {
                        // The card is deactivated first because Destroy only takes effect at the
                        // end of the frame.
                        this.gameObject.SetActive(false);
                        Destroy(this.gameObject);
                    }
                    yield break;
                }
                yield return null;
            }
        }
    }
}
