/*
 * Builds a pack of betting cards from an array of multipliers, tracks which have been used, and
 * reports what is left, either as a count or as a tally per multiplier value. GenerateBettingCards
 * must run first, since every other member reads the list it creates. InitializeCurrentCards
 * clears the used flags without rebuilding, and Shuffle reorders cards in place, so indexes passed
 * to UseCardAt refer to the shuffled order.
 */
using System;
using System.Collections.Generic;

public class BettingCardPack
{
    private List<BettingCard> m_bettingCards;

    // 패의 카드(현재 사용할 수 있는 카드) 정보를 반환한다.
    public List<BettingCard> BettingCards
    {
        get
        {
            return m_bettingCards;
        }
    }

    // 카드를 생성한다.
    public void GenerateBettingCards(float[] resultValueArray)
    {
        // Replaces any previous list, so regenerating discards the old cards and their used flags.
        m_bettingCards = new List<BettingCard>();

        for (int i = 0; i < resultValueArray.Length; i++)
        {
            BettingCard newCard = new BettingCard( resultValueArray[i] );
            m_bettingCards.Add(newCard);
        }

        InitializeCurrentCards();
    }

    // 카드들을 초기 상태로 변경한다.
    public void InitializeCurrentCards()
    {
        for (int i = 0; i < m_bettingCards.Count; i++)
        {
            m_bettingCards[i].Initialize();
        }
    }

    // 남은 카드 수치(Value)와 가지고 있는 횟수
    public Dictionary<float, int> GetRemainingBettingValues()
    {
        // Equal multipliers share one key: unused cards 2, 2 and 0.5 give {2: 2, 0.5: 1}, and used
        // cards are left out entirely.
        Dictionary<float, int> valueDict = new Dictionary<float, int>();

        for (int i = 0; i < m_bettingCards.Count; i++)
        {
            if (m_bettingCards[i].IsUsed)
            {
                continue;
            }

            if (!valueDict.ContainsKey(m_bettingCards[i].GetResultValue()))
            {
                valueDict.Add(m_bettingCards[i].GetResultValue(), 0);
            }

            valueDict[m_bettingCards[i].GetResultValue()]++;
        }

        return valueDict;
    }

    // 카드를 사용했음을 표시
    public BettingCard UseCardAt(int index)
    {
        BettingCard card = m_bettingCards[index];

        m_bettingCards[index].Use();

        return card;
    }

    // 아직 사용하지 않은 카드 수
    public int GetRemainingCards()
    {
        return m_bettingCards.FindAll((BettingCard bettingCard) =>
        {
            return !bettingCard.IsUsed;
        }).Count;
    }

    public int GetTotalCardCount()
    {
        return m_bettingCards.Count;
    }

    // 카드 섞기
    public void Shuffle()
    {
        for (int i = 0; i < m_bettingCards.Count; i++)
        {
            BettingCard temp = m_bettingCards[i];

            // Unity's integer Range excludes its upper bound, so position i swaps with a random
            // index from i to Count - 1, which may be i itself.
            int randomIndex = UnityEngine.Random.Range(i, m_bettingCards.Count);

            m_bettingCards[i] = m_bettingCards[randomIndex];
            m_bettingCards[randomIndex] = temp;
        }
    }
}
