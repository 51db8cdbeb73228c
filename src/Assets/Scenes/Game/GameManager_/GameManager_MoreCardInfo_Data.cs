using System;
using System.Collections.Generic;

namespace Assets.Scenes.Game.GameManager_
{
    /// <summary>
    /// Extends the base card data; effectIdsWorkingForMe stays null until assigned.
    /// </summary>
    internal class GameManager_MoreCardInfo_Data: CardFactory_Substitute
    {
        //для эффектов, которые настроены на уже размещенные карты у игрока
        public List<Guid> effectIdsWorkingForMe;
    }
}
