namespace Kernel
{
    public enum MESSAGE_TYPE
    {
        OK,
        ERROR,
        WARNING,
        CONFIRMATION
    }

    public enum WEB_SOCKET_WHEREFROM_TYPE
    {
        SERVERROOM_TO_SOCKETSERVER,
        game
    }

    public enum MATCHMAKING_OPERATION_TYPE
    {
        USER_ADD_TO_MATCHMAKING,
        USER_REMOVE_FROM_MATCHMAKING,
        GAMEROOM_IS_READY
    }

    public enum GAME_OPERATION_TYPE
    {
        changePhase,
        playCard,
        selectMinion,
        moveMinion
    }

    /// <summary>
    /// The zero members isNo, NONE and wait are what an unset field of these types holds, since the
    /// default of any enum is 0.
    /// </summary>
    public enum WHO_IS_TYPE
    {
        isNo = 0,
        isYou,
        isEnemy
    }

    public enum ENTITY_ON_FIELD_LOCATION_TYPE
    {
        NONE = 0,
        first,              // линия лагеря, ближняя к игроку
        second              // линия портала
    }

    public enum GAME_PHASE_TYPE
    {
        wait = 0,           // ход другого игрока
        protection,         // свой ход: карты разыгрываются, миньоны ходят по всему полю
        attack              // поле боя открыто: только линия портала
    }
}
