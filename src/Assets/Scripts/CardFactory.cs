/*
 * Builds card GameObjects from a prefab. Each constructor loads the shirt or face prefab and
 * instantiates it once as a template, sets the default sizes, then scales the template's size and,
 * for the face, its font sizes. Every card is a clone of that template. Face clones are filled
 * from the deck and card that ClientMetadata returns for the given ids. Optional substitute values
 * for cost, damage and health replace the base numbers and are coloured by comparison with them.
 * Shirt clones are returned without data, and a missing deck or card gives a placeholder marked
 * "Error".
 */
using Kernel.Deck_;
using Kernel.Deck_.Card_;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro; // means use from unity: Window/Package Manager/TextMeshPro
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Класс хранит методы для создания карты разных размеров и мастей.
/// </summary>
public class CardFactory
{
    /// <summary>
    /// The price string is split on this character, and only the second part is shown on the card.
    /// </summary>
    private const char defaultCostSeparator = ' ';
    /// <summary>
    /// A live instance created by the constructor and scaled once. Every card returned later is a
    /// clone of it, so it already carries the final size and fonts.
    /// </summary>
    private GameObject template;
    private CardSide side;

    /// <summary>
    /// Width and height are the card body size written to the template's RectTransform. The Full
    /// values are the outer face size, used to fit the card into a parent and returned by the
    /// getters.
    /// </summary>
    private float width;
    private float height;
    private float widthFull;
    private float heightFull;


    #region constructor

    /// <summary>
    /// Uses scale 1, so the template keeps its default sizes and font sizes.
    /// </summary>
    public CardFactory(CardSide side)
    {
        constructor_setDefaultProperities(side);
        if (width == 0 || height == 0 || widthFull == 0 || heightFull == 0) { return; }
        constructor_correctPropertiesAndTemplate(side, 1f);
    }

    /// <summary>
    /// Fits the card into the parent's rect. For the face side the outer size is used. Example: a
    /// 600x400 parent gives 400/456 ≈ 0.877 by height and 600/312 ≈ 1.923 by width, so scale 0.877
    /// is used.
    /// </summary>
    public CardFactory(CardSide side, GameObject parent)
    {
        constructor_setDefaultProperities(side);
        if (width == 0 || height == 0 || widthFull == 0 || heightFull == 0) { return; }
        float marginByHeight = parent.GetComponent<RectTransform>().rect.height / (side == CardSide.face ? heightFull : height);
        float marginByWidth = parent.GetComponent<RectTransform>().rect.width / (side == CardSide.face ? widthFull : width);
        // The smaller ratio is taken so that both dimensions fit inside the parent.
        float marginMin = marginByHeight < marginByWidth ? marginByHeight : marginByWidth;
        constructor_correctPropertiesAndTemplate(side, marginMin);
    }

    /// <summary>
    /// Takes a caller-given scale and applies the same two steps as the other constructors.
    /// </summary>
    public CardFactory(CardSide side, float scale)
    {
        constructor_setDefaultProperities(side);
        constructor_correctPropertiesAndTemplate(side, scale);
    }
    #endregion
    #region init

    /// <summary>
    /// Must run before constructor_correctPropertiesAndTemplate, which reads the template and these
    /// default sizes. Shirt and face share the same 252x426 body size, and only the face gets a
    /// larger 312x456 outer size.
    /// </summary>
    private void constructor_setDefaultProperities(CardSide side)
    {
        // Примерно устанавливаем свойства height и width для дефолта, а потом корректируем их.
        width = 252;
        height = 426;
        // Загрузка дефолтного темплейта карты, а потом корректировка размеров
        string path = side == CardSide.shirt ? "Prefabs/CardTemplate/CardTemplate_Shirt" : "Prefabs/CardTemplate/CardTemplate_Face";
        template = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path));
        this.side = side;
        if (side == CardSide.shirt)
        {
            widthFull = width;
            heightFull = height;
            return;
        }
        else if (side == CardSide.face)
        {
            widthFull = 312;
            heightFull = 456;
            return;
        }
    }

    /// <summary>
    /// Multiplies the stored sizes by the scale, resizes the template, and for the face side also
    /// scales the full sizes and six font sizes.
    /// </summary>
    private void constructor_correctPropertiesAndTemplate(CardSide side, float scale)
    {
        // Корректируем значения из-за scale после того, как расчитали "правильный" scale, который подходит для нашей сетки
        width = getResultOfScaling(width, scale);
        height = getResultOfScaling(height, scale);

        // Only the body size is applied to the RectTransform. The full sizes are just recalculated
        // and kept for the getters.
        template.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        if (side == CardSide.shirt) { return; }
        if (side == CardSide.face)
        {
            widthFull = getResultOfScaling(widthFull, scale);
            heightFull = getResultOfScaling(heightFull, scale);

            // Создаем ссылки на элементы, которые надо отмасштабировать
            Text cardName_text = template.transform.Find("name").gameObject.GetComponent<Text>();
            TextMeshProUGUI price_text = template.transform.Find("price").gameObject.transform.Find("text").gameObject.GetComponent<TextMeshProUGUI>();
            Text type_text = template.transform.Find("activityType").gameObject.GetComponent<Text>();
            TextMeshProUGUI damage_text = template.transform.Find("damage").gameObject.transform.Find("text").gameObject.GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI health_text = template.transform.Find("health").gameObject.transform.Find("text").gameObject.GetComponent<TextMeshProUGUI>();
            Text description_text = template.transform.Find("description").gameObject.transform.Find("text").gameObject.GetComponent<Text>();

            // Меняем размер шрифта
            cardName_text.fontSize = getResultOfScaling(cardName_text.fontSize, scale);
            price_text.fontSize = getResultOfScaling(price_text.fontSize, scale);
            type_text.fontSize = getResultOfScaling(type_text.fontSize, scale);
            damage_text.fontSize = getResultOfScaling(damage_text.fontSize, scale);
            health_text.fontSize = getResultOfScaling(health_text.fontSize, scale);
            description_text.fontSize = getResultOfScaling(description_text.fontSize, scale);
        }
    }

    #endregion
    #region other

    // получить ширину клона, который был изначально создан
    public float getWidth() { return width; }
    // получить высоту клона, который был изначально создан
    public float getHeight() { return height; }
    // получить ширину клона, который был изначально создан
    public float getWidthFull() { return widthFull; }
    // получить высоту клона, который был изначально создан
    public float getHeightFull() { return heightFull; }

    // корректируем значения из-за scale
    private int getResultOfScaling(int number, float scale)
    {
        // The cast truncates toward zero rather than rounding.
        return (int)(number * scale); // новое значение изменения характеристики карты в числовом формате
    }

    private float getResultOfScaling(float number, float scale)
    {
        // Rounds to two decimals, with halves away from zero. Example: 252 × 0.877193 = 221.0526
        // becomes 221.05, and 252 × 0.5 gives 126.
        return (float)Math.Round(number * scale, 2, MidpointRounding.AwayFromZero); // новое значение изменения характеристики карты в числовом формате
    }
    #endregion

    /// <summary>
    /// Получить карту с переданной информацией.
    /// </summary>
    /// <param name="deckId">Идентификатор колоды.</param>
    /// <param name="cardId">Идентификатор карты в колоде.</param>
    /// <param name="gameObjectName">Имя создаваемого объекта карты.</param>
    public GameObject getCardByCardInfo<BehaviorScript>(Guid deckId, Guid cardId, string gameObjectName, CardFactory_Substitute substitute = null) // нет <BehaviorScript> : MonoBehaviour из-за unit-тестов а unity придется писать руками
    {
        GameObject gameObject = getFilledCardTemplate(deckId, cardId, gameObjectName, substitute);
        // The component is added after the card data is filled. AddComponent fails at runtime if
        // BehaviorScript is not a Component type.
        gameObject.AddComponent(typeof(BehaviorScript));
        return gameObject;
    }

    public GameObject getCardByCardInfo(Guid deckId, Guid cardId, string gameObjectName, CardFactory_Substitute substitute = null) 
    {
        return getFilledCardTemplate(deckId, cardId, gameObjectName, substitute);
    }

    /// <summary>
    /// Создание конкретной карты по ее данным.
    /// </summary>
    private GameObject getFilledCardTemplate(Guid deckId, Guid cardId, string gameObjectName, CardFactory_Substitute substitute)
    {
        // Each call returns a new clone, so the template itself is never changed after
        // construction.
        GameObject gameObject = UnityEngine.Object.Instantiate(template);
        // Shirt cards show no data, so the ids, name and substitute are ignored.
        if (side == CardSide.shirt) { return gameObject; }
        fillCardData(gameObject, deckId, cardId, gameObjectName, substitute);
        return gameObject;
    }

    /// <summary>
    /// Заполнение переменной gameObject информацией о карте из колоды
    /// </summary>
    /// <param name="gameObject">Переменная содержит клон класса "CardTemplate", нужно, чтобы добавить на него информацию об карте.</param>
    /// <param name="deckId">Идентификатор колоды.</param>
    /// <param name="cardId">Идентификатор карты в колоде.</param>
    /// <param name="gameObjectName">Имя создаваемого объекта карты.</param>
    private void fillCardData(GameObject gameObject, Guid deckId, Guid cardId, string gameObjectName, CardFactory_Substitute substitute)
    {
        // Both lookups return null when the user info is missing, the deck id is unknown, or the
        // card id is not in that deck.
        Deck deck = ClientMetadata.getDeckByDeckId(deckId);
        Deck_Card cardInfo = ClientMetadata.getCardByDeckIdCardId(deckId, cardId);
        if (deck == null || cardInfo == null)
        {
            fillErrorCardData(gameObject);
            return;
        }
        // A null or empty name becomes "" instead of the default clone name.
        gameObject.name = String.IsNullOrEmpty(gameObjectName) ? "" : gameObjectName;

        string st_avatarName = cardInfo.getAvatarName();
        // An empty avatar name clears the sprite. Resources.Load returns null when no asset exists
        // at the path, which also clears it.
        string st_avatarPath = String.IsNullOrEmpty(st_avatarName) ? null : String.Format("Images/CardAvatars/" + st_avatarName);
        gameObject.transform.Find("picture").gameObject.GetComponent<Image>().sprite = st_avatarPath == null ? null : Resources.Load<Sprite>(st_avatarPath);

        string st_displayName = cardInfo.getDisplayName();
        gameObject.transform.Find("name").gameObject.GetComponent<Text>().text = st_displayName == null ? "" : st_displayName;

        // подставка
        string st_prices = cardInfo.getPrices();
        // Example: "3 5" splits into ["3", "5"] and "5" is shown. A string with no space has no
        // second part, so indexing [1] throws IndexOutOfRangeException.
        string[] st_pricesSeparated = st_prices.Split(defaultCostSeparator); // корректируем состояние стоимости
        string st_cost = substitute != null ? substitute.cost : null;
        GameObject st_priceGameObject = gameObject.transform.Find("price").gameObject;

        // A non-null substitute cost replaces the shown price and colours it against the base
        // value.
        fillTextCharacteristics(st_pricesSeparated[1], st_cost, st_priceGameObject);

        string st_description = cardInfo.getDescriptionBehavior();
        gameObject.transform.Find("description").gameObject.transform.Find("text").gameObject.GetComponent<Text>().text = st_description == null ? "" : st_description;

        // Spells show the deck's spell label; other cards show their joined activity-type names.
        gameObject.transform.Find("activityType").gameObject.GetComponent<Text>().text = getTypeDisplayName(deck, cardInfo);

        GameObject st_damageGameObject = gameObject.transform.Find("damage").gameObject;
        string st_damage = substitute != null ? substitute.damage : null;
        fillTextCharacteristics(cardInfo.getDamage(), st_damage, st_damageGameObject);
        // Damage and health are filled first and then hidden for spells, so the objects keep their
        // values while inactive.
        if (cardInfo.getType() == "spell") { st_damageGameObject.SetActive(false); }

        GameObject st_healthGameObject = gameObject.transform.Find("health").gameObject;
        string st_health = substitute != null ? substitute.health : null;
        fillTextCharacteristics(cardInfo.getHealth(), st_health, st_healthGameObject);
        if (cardInfo.getType() == "spell") { st_healthGameObject.SetActive(false); }

        Color st_backgroundColor;
        // TryParseHtmlString accepts "#RRGGBB"-style strings and colour names. When parsing fails,
        // the template's background colour stays.
        if (ColorUtility.TryParseHtmlString(deck.info.getColorBackground(), out st_backgroundColor))
        {
            gameObject.transform.Find("background").gameObject.GetComponent<Image>().color = st_backgroundColor;
        }

        string st_iconName = deck.info.getIconName();
        string st_iconPath = String.IsNullOrEmpty(st_iconName) ? null : String.Format("Images/CardTemplate/Stamps/" + st_iconName);
        // As with the avatar, an empty icon name or a missing resource leaves the stamp without a
        // sprite.
        gameObject.transform.Find("stamp").gameObject.transform.Find("iconName").GetComponent<Image>().sprite = st_iconPath == null ? null : Resources.Load<Sprite>(st_iconPath);
    }

    /// <summary>
    /// Chooses the type label: the deck's spell name for type "spell", otherwise the names of the
    /// card's activity types.
    /// </summary>
    private string getTypeDisplayName(Deck deck, Deck_Card cardInfo)
    {
        string st_localizedType;
        if (cardInfo.getType() == "spell")
        {
            st_localizedType = deck.info.getSpellDisplayName();
        }
        else
        {
            List<string> st_activityTypes = cardInfo.getActivityTypes();
            st_localizedType = getActivityTypesDisplayName(st_activityTypes);
        }
        return st_localizedType;
    }

    /// <summary>
    /// метод принимает список идентификаторов типов активностей, к которым относится существо, затем
    /// по всем идентификаторам достает значения DisplayName, отбрасывает пустые
    /// и склеивает их в единую строку через разделитель пробел
    /// </summary>
    /// <param name="activityTypes"></param>
    /// <returns>строка из значений DisplayName через пробел</returns>
    private string getActivityTypesDisplayName(List<string> activityTypes)
    {
        // A null list gives null, which then becomes the label text.
        if (activityTypes == null) { return null; }
        Dictionary<string, string> st_creatureTypeDisplayNameMap = ClientMetadata.userInfo.decks.creatureTypeDisplayNameMap;
        // Ids missing from the map turn into "" and are then dropped together with blank names.
        // Example: with a→"X" and c→" " in the map, ids [a, b, c] give "X", and an empty list
        // gives "".
        List<string> st_activityTypesDisplayName = activityTypes
            .Select(activityTypesId => st_creatureTypeDisplayNameMap.ContainsKey(activityTypesId) ? st_creatureTypeDisplayNameMap[activityTypesId] : "")
            .Where(activityTypesDisplayName => !String.IsNullOrWhiteSpace(activityTypesDisplayName))
            .ToList();
        return String.Join(" ", st_activityTypesDisplayName);
    }

    /// <summary>
    /// Writes a stat into the "text" child and colours it when a substitute exists. Example: base
    /// "3" with substitute "5" shows green 5, with "1" shows red 1, with "3" shows white 3.
    /// </summary>
    private void fillTextCharacteristics(string text, string updatedText, GameObject parentObject)
    {
        // setting characteristic text
        TextMeshProUGUI textComponent = parentObject.transform.Find("text").gameObject.GetComponent<TextMeshProUGUI>();
        // An empty base counts as 0 for the comparison. Convert.ToInt32 throws FormatException for
        // non-numeric text, and the same applies to the substitute.
        int integerTextValue = String.IsNullOrEmpty(text) ? 0 : Convert.ToInt32(text);
        if (updatedText != null) {
            int integerUpdatedTextValue = Convert.ToInt32(updatedText);
            if (integerTextValue < integerUpdatedTextValue)
            {
                textComponent.color = Color.green;
            }
            else if (integerTextValue > integerUpdatedTextValue)
            {
                textComponent.color = Color.red;
            } else
            {
                textComponent.color = Color.white;
            }
        }
        // With no substitute, the base text is shown and the template's colour is left unchanged.
        textComponent.text = updatedText == null ? text : updatedText;
    }

    /// <summary>
    /// Overwrites only the name and the text fields. The picture, background and stamp stay as in
    /// the template.
    /// </summary>
    private void fillErrorCardData(GameObject gameObject)
    {
        gameObject.name = "Error";
        gameObject.transform.Find("name").gameObject.GetComponent<Text>().text = "Error";
        gameObject.transform.Find("price").gameObject.transform.Find("text").GetComponent<TextMeshProUGUI>().text = "0";
        gameObject.transform.Find("activityType").gameObject.GetComponent<Text>().text = "Error";
        gameObject.transform.Find("damage").gameObject.transform.Find("text").gameObject.GetComponent<TextMeshProUGUI>().text = "0";
        gameObject.transform.Find("health").gameObject.transform.Find("text").gameObject.GetComponent<TextMeshProUGUI>().text = "0";
        gameObject.transform.Find("description").gameObject.transform.Find("text").gameObject.GetComponent<Text>().text = "This is not normal :)";
    }
}
