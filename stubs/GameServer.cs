// Stand-in for the game's server (a server that is not rebuilt here), answering in-process: it keeps
// one player's tutorial states and answers the requests this part of the client sends.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using DCCore.Logic;
using DCCore.Network;

public class GameServer
{
    private readonly Dictionary<uint, uint> m_tutorialStates = new Dictionary<uint, uint>();

    /// <summary>True with the request's result, or false with the error.</summary>
    public bool Handle(object request, out object result, out RequestErrorType error)
    {
        result = null;
        error = 0;
        uint state;

        switch (request)
        {
            case TutorialStartRequest start:
                if (m_tutorialStates.ContainsKey(start.tutorialId))
                {
                    error = RequestErrorType.TutorialAlreadyStarted;
                    return false;
                }
                m_tutorialStates[start.tutorialId] = (uint)TutorialState.kStart;
                result = new TutorialStartResult { tutorial = new TutorialInfo { tutorialId = start.tutorialId, state = (uint)TutorialState.kStart } };
                return true;

            case TutorialClearRequest clear:
                if (!m_tutorialStates.TryGetValue(clear.tutorialId, out state) || state != (uint)TutorialState.kStart)
                {
                    error = RequestErrorType.TutorialCannotClear;
                    return false;
                }
                m_tutorialStates[clear.tutorialId] = (uint)TutorialState.kEnd;
                result = clear;
                return true;

            case TutorialSkipRequest skip:
                List<TutorialInfo> infos = new List<TutorialInfo>();
                foreach (int tutorialId in new TutorialDataStorage(string.Empty).TutorialDataDict.Keys)
                {
                    m_tutorialStates[(uint)tutorialId] = (uint)TutorialState.kEnd;
                    infos.Add(new TutorialInfo { tutorialId = (uint)tutorialId, state = (uint)TutorialState.kEnd });
                }
                result = new TutorialSkipResult { clearTutorialInfos = infos };
                return true;

            case BattleComicsCouponRequest coupon:
                // One code a device: the first twelve hex digits of its id's SHA-256.
                byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(coupon.deviceId));
                result = new BattleComicsCouponResult { coupon = Convert.ToHexString(hash, 0, 6) };
                return true;
        }

        throw new NotSupportedException(request.GetType().Name);
    }
}
