namespace Kernel
{
    public static class Constans
    {
        public static int locationIndexMax;   // мест в одной линии поля
        public static int cardsCountInDeck;   // карт в полной колоде

        public static void createObj()
        {
            locationIndexMax = 7;
            cardsCountInDeck = 30;
        }
    }
}
