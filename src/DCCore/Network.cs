/*
 * Request and result messages exchanged with the game server, plus the error codes it returns.
 * NetworkManager hands a request to GameServer.Handle and casts the answer to the result type the
 * caller names, so each request class must pair with its matching result class.
 */
using System.Collections.Generic;

namespace DCCore.Network
{
    public enum RequestErrorType
    {
        /// <summary>
        /// Numbering starts at 1, so the zero error value that GameServer sets before it handles a
        /// request matches no named error.
        /// </summary>
        TutorialAlreadyStarted = 1,
        TutorialCannotClear,
    }

    public class BuffInfo
    {
    }

    /// <summary>state is a TutorialState.</summary>
    public class TutorialInfo
    {
        public uint tutorialId;
        public uint state;
    }

    /// <summary>A reward: count of the material dataId.</summary>
    public class MaterialInfo
    {
        public uint dataId;
        public uint count;
    }

    public class TutorialStartRequest
    {
        public uint tutorialId;
    }

    public class TutorialStartResult
    {
        public MaterialInfo material;
        public TutorialInfo tutorial;
    }

    public class TutorialClearRequest
    {
        public uint tutorialId;
    }

    public class BattleComicsCouponRequest
    {
        public string deviceId;
    }

    public class BattleComicsCouponResult
    {
        public string coupon;
    }

    public class TutorialSkipRequest
    {
    }

    public class TutorialSkipResult
    {
        public List<TutorialInfo> clearTutorialInfos;
    }
}
