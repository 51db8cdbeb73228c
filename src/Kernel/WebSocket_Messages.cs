/*
 * Shapes of web-socket messages for matchmaking and the match. Each request carries the user id, a
 * wherefrom type and an operation type beside its own data, such as a minion id or a target
 * location and index. The game state comes as IGameToClient, one player's view of the room, made
 * of read-only interfaces for the own player, the enemy, minions, cards and effects. The
 * GameToClient_ classes implement these with setters, so a reply can be filled property by
 * property, and their collections start empty. The own view lists hand cards and their stats,
 * while the enemy view gives only a hand count.
 */
using System;
using System.Collections.Generic;
using Kernel.Deck_.Card_;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Effects_;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Entities_;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Players;

namespace Kernel.ServerCommunication.WebSocket_Messages.MATCHMAKING
{
    public class MATCHMAKING
    {
        public Guid userId;
        public WEB_SOCKET_WHEREFROM_TYPE wherefromType;
        public MATCHMAKING_OPERATION_TYPE operationType;
        public Guid deckId;
        public Guid enemyId;
        /// <summary>
        /// firstGameToClient is typed as the interface, so a reader sees no whoIsWin without
        /// casting to GameToClient.
        /// </summary>
        public IGameToClient firstGameToClient;
    }
}

namespace Kernel.ServerCommunication.WebSocket_Messages.GAME
{
    public class GAME_changePhase
    {
        public Guid userId;
        public WEB_SOCKET_WHEREFROM_TYPE wherefromType;
        public GAME_OPERATION_TYPE operationType;
        public GAME_PHASE_TYPE phaseNow;
    }

    public class GAME_playCard
    {
        public Guid userId;
        public WEB_SOCKET_WHEREFROM_TYPE wherefromType;
        public GAME_OPERATION_TYPE operationType;
        public Guid deckCardId;
        /// <summary>
        /// The target place is a location type plus an index, the same pair that a minion reports
        /// in location and locationIndex.
        /// </summary>
        public ENTITY_ON_FIELD_LOCATION_TYPE field_location;
        public int field_locationIndex;
    }

    public class GAME_selectMinion
    {
        public Guid userId;
        public WEB_SOCKET_WHEREFROM_TYPE wherefromType;
        public GAME_OPERATION_TYPE operationType;
        public Guid minionId;
    }

    public class GAME_moveMinion
    {
        public Guid userId;
        public WEB_SOCKET_WHEREFROM_TYPE wherefromType;
        public GAME_OPERATION_TYPE operationType;
        public Guid minionId;
        public ENTITY_ON_FIELD_LOCATION_TYPE newLocation;
        public int newLocationIndex;
    }
}

namespace Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces
{
    // состояние комнаты глазами одного игрока
    public interface IGameToClient
    {
        IGameToClient_PlayerI playerI { get; }
        IGameToClient_PlayerEnemy playerEnemy { get; }
        IGameToClient_Effects effects { get; }
    }

    public interface IGameToClient_Effects
    {
        Dictionary<Guid, IGameToClient_Effect> value { get; }
    }
}

namespace Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Players
{
    public interface IGameToClient_PlayerI
    {
        GAME_PHASE_TYPE phase { get; }
        int health { get; }
        int money { get; }
        Dictionary<Guid, IGameToClient_Entity_Minion> minionsOnField { get; }   // по entityId
        Guid selectedMinionId { get; }
        /// <summary>
        /// Hand entries are deck card ids: for an id d, cardStore[d] gives the cost and stats and
        /// cardIdByDeckCardId[d] gives the card id.
        /// </summary>
        List<Guid> handCards { get; }                                           // deckCardId
        Dictionary<Guid, Guid> cardIdByDeckCardId { get; }
        Dictionary<Guid, IGameToClient_Entity_Card> cardStore { get; }          // по deckCardId
        Guid selectedDeckId { get; }
    }

    public interface IGameToClient_PlayerEnemy
    {
        GAME_PHASE_TYPE phase { get; }
        int health { get; }
        int money { get; }
        /// <summary>
        /// The enemy's hand is only a count; unlike the own view, it has no hand card ids and no
        /// card store.
        /// </summary>
        int handCardsCount { get; }
        Dictionary<Guid, IGameToClient_Entity_Minion> minionsOnField { get; }
        Guid selectedMinionId { get; }
        Guid selectedDeckId { get; }
    }
}

namespace Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Entities_
{
    public interface IGameToClient_Entity_Minion
    {
        Guid entityId { get; }
        /// <summary>
        /// entityId is the key that minionsOnField uses; cardId is kept beside it as the card's id.
        /// </summary>
        Guid cardId { get; }
        ENTITY_ON_FIELD_LOCATION_TYPE location { get; }
        int locationIndex { get; }
        bool isActive { get; }
        int damage { get; }
        int health { get; }
        /// <summary>
        /// Effect ids, of the Guid key type of IGameToClient_Effects.value; each effect in turn
        /// holds a parentEntityId and a skill.
        /// </summary>
        List<Guid> effectIdsWorkingForMe { get; }
    }

    public interface IGameToClient_Entity_Card
    {
        int cost { get; }
        /// <summary>
        /// damage and health use -1 for absent, so check them before showing; 0 is a real value.
        /// </summary>
        int damage { get; }   // -1, если у карты нет
        int health { get; }   // -1, если у карты нет
        List<Guid> effectIdsWorkingForMe { get; }
    }
}

namespace Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Effects_
{
    public interface IGameToClient_Effect
    {
        Guid userId { get; }
        Guid parentEntityId { get; }
        Deck_Card_Skill skill { get; }
    }
}

namespace Kernel.ServerCommunication.WebSocket_Messages.GameToClient_classes
{
    public class GameToClient : IGameToClient
    {
        public IGameToClient_PlayerI playerI { get; set; }
        public IGameToClient_PlayerEnemy playerEnemy { get; set; }
        public IGameToClient_Effects effects { get; set; }
        /// <summary>
        /// whoIsWin exists only on the class, not on IGameToClient.
        /// </summary>
        public WHO_IS_TYPE whoIsWin { get; set; }
    }

    public class GameToClient_Effects : IGameToClient_Effects
    {
        /// <summary>
        /// Collections start as empty instances, so a new object can be read or added to without
        /// null checks, unless a setter replaces them with null.
        /// </summary>
        public Dictionary<Guid, IGameToClient_Effect> value { get; set; } = new Dictionary<Guid, IGameToClient_Effect>();
    }

    public class GameToClient_PlayerI : IGameToClient_PlayerI
    {
        public GAME_PHASE_TYPE phase { get; set; }
        public int health { get; set; }
        public int money { get; set; }
        public Dictionary<Guid, IGameToClient_Entity_Minion> minionsOnField { get; set; } = new Dictionary<Guid, IGameToClient_Entity_Minion>();
        public Guid selectedMinionId { get; set; }
        public List<Guid> handCards { get; set; } = new List<Guid>();
        public Dictionary<Guid, Guid> cardIdByDeckCardId { get; set; } = new Dictionary<Guid, Guid>();
        public Dictionary<Guid, IGameToClient_Entity_Card> cardStore { get; set; } = new Dictionary<Guid, IGameToClient_Entity_Card>();
        public Guid selectedDeckId { get; set; }
    }

    public class GameToClient_PlayerEnemy : IGameToClient_PlayerEnemy
    {
        public GAME_PHASE_TYPE phase { get; set; }
        public int health { get; set; }
        public int money { get; set; }
        public int handCardsCount { get; set; }
        public Dictionary<Guid, IGameToClient_Entity_Minion> minionsOnField { get; set; } = new Dictionary<Guid, IGameToClient_Entity_Minion>();
        public Guid selectedMinionId { get; set; }
        public Guid selectedDeckId { get; set; }
    }

    public class GameToClient_Entity_Minion : IGameToClient_Entity_Minion
    {
        public Guid entityId { get; set; }
        public Guid cardId { get; set; }
        public ENTITY_ON_FIELD_LOCATION_TYPE location { get; set; }
        public int locationIndex { get; set; }
        public bool isActive { get; set; }
        public int damage { get; set; }
        public int health { get; set; }
        public List<Guid> effectIdsWorkingForMe { get; set; } = new List<Guid>();
    }

    public class GameToClient_Entity_Card : IGameToClient_Entity_Card
    {
        public int cost { get; set; }
        public int damage { get; set; }
        public int health { get; set; }
        public List<Guid> effectIdsWorkingForMe { get; set; } = new List<Guid>();
    }

    public class GameToClient_Effect : IGameToClient_Effect
    {
        public Guid userId { get; set; }
        public Guid parentEntityId { get; set; }
        public Deck_Card_Skill skill { get; set; }
    }
}
