/*
 * Forwards each non-null indication to a publisher obtained from IndicationPublisher.CreateV3 on
 * every call. A null indication throws ArgumentNullException before any publisher is created.
 */
using System;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Indications;
using ValteMex.VIM.Common.Notification;

namespace ValteMex.VIM.DiscoveryPlugin.Notifications
{
    internal class VimIndicationPublisher : IIndicationPublisher
    {
        public void ReportIndication(IIndication indication)
        {
            if (indication == null)
            {
                throw new ArgumentNullException(nameof(indication));
            }

            IndicationPublisher.CreateV3().ReportIndication(indication);
        }
    }
}
