/*
 * Shows a lobby icon only while the current UTC time lies inside a fixed window, and on click asks
 * the server for a coupon tied to this device, then passes the returned coupon string to a popup.
 * The window bounds are computed once in Awake by shifting fixed local times with the
 * server-supplied time_offset. Both the visibility check and the click handler compare UtcNow
 * against those two stored bounds.
 */
using UnityEngine;
using System;
using DCCore.Logic;
using DCCore.Network;
using PelbeLor.Library;

public class BattleComicsIcon : MonoBehaviour
{
    private DateTime m_eventStartTime;
    private DateTime m_eventEndTime;

    void Awake()
    {
        int difsec = TMonoSingleton<LogicDataManager>.Instance.GlobalValueDataStorage.GlobalValueData.time_offset;

        // time_offset is subtracted as hours to turn the fixed local times into UTC; for example,
        // an offset of 9 moves a 15:00 start back to 06:00.
        m_eventStartTime = new DateTime(2017, 3, 30, 15, 00, 00).AddHours(-difsec);
        m_eventEndTime = new DateTime(2017, 4, 16, 23, 59, 59).AddHours(-difsec);

        checkEnableIcon();
    }

    private void checkEnableIcon()
    {
        // This runs only from Awake, so an icon that is already visible stays visible after the
        // window ends; OnClickButton checks the window again for that reason.
        gameObject.SetActive(DateTime.UtcNow >= m_eventStartTime && DateTime.UtcNow < m_eventEndTime);
    }

    public void OnClickButton()
    {
        TMonoSingleton<SoundManager>.Instance.PlaySFX(DCAudioClipBox.GetAudioClip(LobbyAudioClipType.bt_smallButton));

        if (DateTime.UtcNow >= m_eventStartTime && DateTime.UtcNow < m_eventEndTime)
        {
            var packet = new BattleComicsCouponRequest()
            {
                deviceId = SystemInfo.deviceUniqueIdentifier,
            };

            TMonoSingleton<NetworkManager>.Instance.RequestMessage<BattleComicsCouponRequest, BattleComicsCouponResult>(packet,
                (result) =>
                {
                    displayResultCouponPopup(result.coupon);
                    // The indicator is hidden in both the success and error callbacks, so it is
                    // cleared whichever way the request ends.
                    UIIndicator.Display(false);
                },
                (error) =>
                {
                    UIIndicator.Display(false);
                });
        }
        else
        {
            // When the window has closed, a localized message is shown and no request is sent.
            TMonoSingleton<UIDescriptionText>.Instance.AddMessage(TMonoSingleton<LogicDataManager>.Instance.StringBagStorage.GetString("message_eventfinished"));
        }
    }

    private void displayResultCouponPopup(string coupon)
    {
        TMonoSingleton<UIManager>.Instance.PopupController.DisplayBattleComicsCouponPopup(coupon);
    }
}
