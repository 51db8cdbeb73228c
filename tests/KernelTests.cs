/*
 * Checks Kernel.JSON on a matchmaking message whose game state is read back through interfaces. A
 * minion on the player's field and an effect in the shared effect table must keep their values
 * across a serialize and deserialize round trip. A state whose type is declared outside Kernel
 * must be refused on reading.
 */
using System;
using System.Collections.Generic;
using Kernel;
using Kernel.Deck_.Card_;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_classes;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Entities_;
using Kernel.ServerCommunication.WebSocket_Messages.GameToClient_interfaces.Effects_;
using Kernel.ServerCommunication.WebSocket_Messages.MATCHMAKING;
using Newtonsoft.Json;
using Xunit;

public class KernelTests
{
    // тип не из Kernel: по $type из сообщения не создаётся
    private class ForeignGameToClient : GameToClient { }

    [Fact]
    public void gameStateSurvivesJsonRoundTripWithInterfaceMembers()
    {
        // Installs the shared settings; the round trip below depends on them for $type.
        JSON.createObj();
        Guid minionId = Guid.NewGuid();
        Guid effectId = Guid.NewGuid();
        var player = new GameToClient_PlayerI { phase = GAME_PHASE_TYPE.protection, health = 30, money = 3 };
        player.minionsOnField[minionId] = new GameToClient_Entity_Minion { entityId = minionId, location = ENTITY_ON_FIELD_LOCATION_TYPE.first, locationIndex = 2, damage = 4, effectIdsWorkingForMe = new List<Guid> { effectId } };
        var effects = new GameToClient_Effects();
        effects.value[effectId] = new GameToClient_Effect { parentEntityId = minionId, skill = new Deck_Card_Skill { name = Deck_Card_Skill_Name.ability, value = "flying" } };
        var message = new MATCHMAKING
        {
            operationType = MATCHMAKING_OPERATION_TYPE.GAMEROOM_IS_READY,
            firstGameToClient = new GameToClient { playerI = player, playerEnemy = new GameToClient_PlayerEnemy { handCardsCount = 4 }, effects = effects }
        };

        // The values are read back only through interface members, so their concrete types must
        // have come from $type.
        IGameToClient state = JSON.deserialize<MATCHMAKING>(JSON.serialize(message)).firstGameToClient;

        IGameToClient_Entity_Minion minion = state.playerI.minionsOnField[minionId];
        Assert.Equal(ENTITY_ON_FIELD_LOCATION_TYPE.first, minion.location);
        Assert.Equal(4, minion.damage);
        Assert.Equal(4, state.playerEnemy.handCardsCount);
        // The effect is looked up by the id the minion lists, so the link between minion and
        // effect table must survive too.
        IGameToClient_Effect effect = state.effects.value[minion.effectIdsWorkingForMe[0]];
        Assert.Equal("flying", effect.skill.getValue());

        var foreign = new MATCHMAKING { firstGameToClient = new ForeignGameToClient() };
        // ForeignGameToClient lives in the test assembly, so its $type names that assembly and
        // KernelTypesBinder throws while reading.
        Assert.Throws<JsonSerializationException>(() => JSON.deserialize<MATCHMAKING>(JSON.serialize(foreign)));
    }
}
