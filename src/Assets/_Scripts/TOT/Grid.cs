/*
 * Builds and runs the card grid: on enable it destroys any Card children and creates numberOfRows
 * by numberOfColumns hidden cards wired to HandleCardFlipped. StartGame deals them with staggered
 * tweens, then assigns each row its prizes, dims the covers and activates the first row.
 * Activation hands OnRowActivated subscribers a callback that unlocks that row's buttons and
 * advances _activeRow, so during play _activeRow is one past the playable row. GOLD or TWITCHY
 * adds to the score and activates the next row; SWINEY, or finishing the last row, reveals the
 * row's other cards and raises OnGameEnded.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TOT
{
    public class Grid : MonoBehaviour
    {
        public static Grid instance;
        public bool isDoneDealing = true;
        public GameObject cardPrefab;

        public GameObject scoreText;

        public int numberOfRows = 4;
        public int numberOfColumns = 6;
        public float cardFadeDuration = 1f;

        Card[,] _grid;

        Card _lastFlipped;

        /// <summary>
        /// Count of rows unlocked so far; rows are indexed from 0, so the row being played is
        /// _activeRow - 1.
        /// </summary>
        int _activeRow;

        int _goldSum;

        public int ActiveRow { get { return _activeRow; } }
        public int EarnedGold { get { return _goldSum; } }
        public bool swineyCardOpened;

        event RowActivatedHandler _onRowActivated;

        public event RowActivatedHandler OnRowActivated
        {
            add { _onRowActivated += value; }
            remove { _onRowActivated -= value; }
        }

        event GameEndedHandler _onGameEnded;

        public event GameEndedHandler OnGameEnded
        {
            add
            {
                _onGameEnded += value;
            }

            remove
            {
                _onGameEnded -= value;
            }
        }

        void Awake()
        {
            instance = this;
        }

        void OnDisable()
        {
            _lastFlipped = null;
            _onGameEnded = null;
            _onRowActivated = null;
            scoreText.GetComponent<TOT.Animations.ScoreAnimation>().AnimateScore(0);
        }

        void OnEnable()
        {
            ResetMe();
        }

        void ResetMe()
        {
            _activeRow = 0;
            _goldSum = 0;

            // Destroy takes effect at the end of the frame, so GetCards would still list these
            // cards until then; AnimateOpening reads _grid, and RandomizeGridRow runs only after
            // dealing.
            foreach (Card card in this.GetCards())
            {
                Destroy(card.gameObject);
            }

            _grid = new Card[numberOfRows, numberOfColumns];
            FillGrid();
        }

        void FillGrid()
        {
            for (int row = 0; row < numberOfRows; row++)
            {
                for (int col = 0; col < numberOfColumns; col++)
                {
                    var card_go = Instantiate(cardPrefab) as GameObject;
                    var card = card_go.GetComponent<Card>();
                    card_go.transform.position = Vector3.zero;
                    card_go.transform.SetParent(transform, false);
                    card.Row = row;
                    card.Col = col;
                    card.OnCardFlip += HandleCardFlipped;
                    card.Hide();
                    _grid[row, col] = card;
                }
            }
        }

        public void StartGame()
        {
            ResetMe();
            isDoneDealing = false;

            swineyCardOpened = false;

            // Runs once every card has landed; prizes are assigned only then, and the first row is
            // unlocked after the 0.8 s dim.
            StartCoroutine(AnimateOpening(() => {
                isDoneDealing = true;
                for (int row = 0; row < numberOfRows; row++)
                    RandomizeGridRow(row);

                DimGrid(() => {
                    ActivateNextRow();
                });
            }));
        }

        void DimGrid(Action clb)
        {
            var _cards = GetCards();
            var card0 = _cards.Cast<ICard>().First();
            var toColor = new Color(0.6f, 0.6f, 0.6f, 1f);
            foreach (ICard card in _cards)
                card.IsAnimating = false;
            // Fades every cover from white to 0.6 grey over 0.8 s; progress is taken from the
            // tween's elapsed time, not from the value passed to onUpdate.
            LTDescr tweener = LeanTween.value(gameObject, 0f, 1f, 0.8f);
            tweener.setOnComplete(clb);
            tweener.setOnUpdate((float param) =>
            {
                float per = tweener.passed / tweener.time;
                foreach (ICard card in _cards)
                {
                    card.Cover.Image.color = Color.Lerp(Color.white, toColor, per);
                }
            });
        }

        void HandleCardFlipped(ICard card)
        {
            // SumGoldInRow takes _activeRow and subtracts one itself, so it reads the current row:
            // during the first row _activeRow is 1 and row 0 is summed.
            var prize = card.CardPrize;
            _lastFlipped = (Card)card;

            if (prize.Equals(CardPrize.SWINEY))
            {
                scoreText.GetComponent<TOT.Animations.ScoreAnimation>().AnimateScore((int)_goldSum);
                // flippingInProgress is not cleared on this path, so no further card can flip
                // until the next ActivateNextRow.
                swineyCardOpened = true;
                for (int col = 0; col < numberOfColumns; col++)
                {
                    var tmpCard = _grid[_activeRow - 1, col];
                    if (!tmpCard.Equals(_lastFlipped))
                        tmpCard.AnimateReveal(() =>
                        {
                        });
                }
                OnGameEnd();
            }
            else if (prize.Equals(CardPrize.TWITCHY))
            {
                // TWITCHY pays the sum of every GOLD card in the row.
                _goldSum += SumGoldInRow(_activeRow);
                scoreText.GetComponent<TOT.Animations.ScoreAnimation>().AnimateScore((int)_goldSum);
                ActivateNextRow();
            }
            else if (prize.Equals(CardPrize.GOLD))
            {
                _goldSum += card.Gold;
                scoreText.GetComponent<TOT.Animations.ScoreAnimation>().AnimateScore((int)_goldSum);
                ActivateNextRow();
            }
            scoreText.GetComponent<Text>().text = _goldSum.ToString();
        }

        void OnGameEnd()
        {
            if (!object.ReferenceEquals(null, _onGameEnded))
                _onGameEnded(()=> { });
        }

        /// <summary>
        /// Reveals the unflipped cards of the finished row, then ends the game or asks subscribers
        /// to unlock the next row; if no subscriber calls back, no row is unlocked and _activeRow
        /// stops advancing.
        /// </summary>
        void ActivateNextRow()
        {
            Action animateRevealNextRow = () =>
            {
                if (_activeRow > 0)
                {
                    for (int col = 0; col < numberOfColumns; col++)
                    {
                        var tmpCard = _grid[_activeRow - 1, col];
                        if (!tmpCard.Equals(_lastFlipped))
                            tmpCard.AnimateReveal(() =>
                            {
                            });
                    }
                }
            };

            // With 4 rows, after the fourth row's flip _activeRow is 4, so the game ends instead
            // of unlocking a row.
            if (_activeRow >= numberOfRows)
            {
                animateRevealNextRow();
                OnGameEnd();
            }
            else
            {
                animateRevealNextRow();
                if (!object.ReferenceEquals(null, _onRowActivated))
                    _onRowActivated(() =>
                    {
                        for (int col = 0; col < numberOfColumns; col++)
                        {
                            // Runs only when the subscriber calls back, reading _activeRow at that
                            // moment before incrementing it.
                            var card = _grid[_activeRow, col];
                            card.Cover.Button.interactable = true;
                        }
                        _activeRow++;


                    });
            }
            Card.flippingInProgress = false;
        }

        int SumGoldInRow(int row)
        {
            int sum = 0;
            row--;

            for (int col = 0; col < numberOfColumns; col++)
            {
                var card = _grid[row, col];
                if (card.CardPrize.Equals(CardPrize.GOLD))
                {
                    sum += card.Gold;
                }
            }
            return sum;
        }

        /// <summary>
        /// Row r gets one TWITCHY, r SWINEY and numberOfColumns - r - 1 GOLD cards, reordered by
        /// Shuffle; gold values are 1 to that count, reordered and multiplied by r + 1. With 6
        /// columns, row 2 gets GOLD 3, 6 and 9. Row must be below numberOfColumns for the SWINEY
        /// loop to stay inside prizeOrder.
        /// </summary>
        void RandomizeGridRow(int row)
        {
            CardPrize[] prizeOrder = new CardPrize[numberOfColumns];

            prizeOrder[0] = CardPrize.TWITCHY;

            for (int i = 1; i < (row + 1); i++)
                prizeOrder[i] = CardPrize.SWINEY;


            for (int i = (row + 1); i < numberOfColumns; i++)
                prizeOrder[i] = CardPrize.GOLD;
            
            prizeOrder.Shuffle();
            var goldOrder = Enumerable.Range(1, numberOfColumns - row - 1).ToArray();
            goldOrder.Shuffle();

            int gold = 0;
            int store = 0;

            // Prizes follow the order GetComponentsInChildren returns, not Col.
            foreach (ICard card in GetCardsInRow(row))
            {
                CardPrize prize = prizeOrder[store++];


                card.CardPrize = prize;
                if (prize.Equals(CardPrize.TWITCHY)) 
                    card.MakeTwitchy();
                else if (prize.Equals(CardPrize.SWINEY)) 
                    card.MakeSwiney();
                else if (prize.Equals(CardPrize.GOLD))
                {    
                    card.MakeGoldTrove(goldOrder[gold] * (row + 1));
                    gold++;
                }
            }
        }

        public IEnumerable GetCardsInRow(int row)
        {
            return GetComponentsInChildren<Card>().Where((card) => { return card.Row == row; });
        }

        public IEnumerable GetCards()
        {
            return GetComponentsInChildren<Card>();
        }

        /// <summary>
        /// Waits a frame, records each card's resting position, then deals the cards row by row
        /// with the delay growing 0.1 s per card; clb runs when every move completes. With 24 cards
        /// the last starts at 2.3 s and lands near 4.01 s.
        /// </summary>
        public IEnumerator AnimateOpening(System.Action clb)
        {
            float delayStep = 0.1f;
            float delay = 0f;
            int animationCount = 0;

            yield return new WaitForEndOfFrame();
            Vector3[,] cardPositions = new Vector3[numberOfRows, numberOfColumns];
            for (int row = 0; row < numberOfRows; row++)
                for (int col = 0; col < numberOfColumns; col++)
                    cardPositions[row, col] = _grid[row, col].transform.position;

            for (int row = 0; row < numberOfRows; row++)
            {
                for (int col = 0; col < numberOfColumns; col++)
                {
                    var card = _grid[row, col];
                    card.AnimateDealing(delay, cardPositions[row, col], () =>
                  {
                      animationCount++;
                      if (animationCount >= numberOfColumns * numberOfRows)
                          clb();
                  });

                    LTDescr t = LeanTween.color(card.Cover.RectTransform, Colors.inactiveCardColor, (cardFadeDuration)).setEase(LeanTweenType.linear);
                    // delay is advanced inside this call, so each colour fade starts 0.1 s after
                    // that card's deal.
                    t.setDelay(delay += delayStep).setRepeat(1); ;
                }
            }
        }

        /// <summary>
        /// Resets rotations and cancels every card's tweens, which also stops the flip wobble, then
        /// waits two frames before restarting with StartGame.
        /// </summary>
        public IEnumerator reAnimateOpening()
        {

            for (int row = 0; row < numberOfRows; row++) { 
                for (int col = 0; col < numberOfColumns; col++){
                    _grid[row, col].transform.rotation = Quaternion.identity;
                    LeanTween.cancel(_grid[row, col].gameObject);
                }
            }
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            StartGame();
        }
    }
}
