/*
 * Registration form logic. Start caches the six input fields and caps each at 30 characters.
 * createButton checks the values in a fixed order and shows the first error it finds, or sends the
 * request. The server reply is handled in callBackCreateButton, and a success flag is stored in
 * ClientMetadata before returning to the authorization scene.
 */
using Kernel;
using Kernel.ServerCommunication.REGISTRATION_;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RegistrationRoot : MonoBehaviour
{
    [SerializeField] private GameObject registrationNickField;
    [SerializeField] private GameObject registrationLoginField;
    [SerializeField] private GameObject registrationPasswordField;
    [SerializeField] private GameObject registrationRepeatPasswordField;
    [SerializeField] private GameObject registrationFirstNameField;
    [SerializeField] private GameObject registrationLastNameField;
    [SerializeField] private GameObject registrationErrorMessage;

    private InputField nickField;
    private InputField loginField;
    private InputField passwordField;
    private InputField repeatPasswordField;
    private InputField firstNameField;
    private InputField lastNameField;

    /// <summary>
    /// This runs in Start, so the handlers below need it to have run before the fields are used.
    /// </summary>
    void Start()
    {
        nickField = registrationNickField.GetComponent<InputField>();
        loginField = registrationLoginField.GetComponent<InputField>();
        passwordField = registrationPasswordField.GetComponent<InputField>();
        repeatPasswordField = registrationRepeatPasswordField.GetComponent<InputField>();
        firstNameField = registrationFirstNameField.GetComponent<InputField>();
        lastNameField = registrationLastNameField.GetComponent<InputField>();

        nickField.characterLimit = 30;
        loginField.characterLimit = 30;
        passwordField.characterLimit = 30;
        repeatPasswordField.characterLimit = 30;
        firstNameField.characterLimit = 30;
        lastNameField.characterLimit = 30;
    }

    /// <summary>
    /// Live check for a field's length. Empty text shows no error, 1 to 7 characters shows the
    /// short-password message, and 8 or more hides the error panel.
    /// </summary>
    public void checkMinCharacterLimit(InputField input)
    {
        if (input.text.Length < 8 && input.text.Length != 0)
        {
            openRegistrationErrorMessage("Пароль не может быть меньше 8ми символов!");
        }
        else
        {
            registrationErrorMessage.SetActive(false);
        }
    }

    public void trimWhiteSpace(InputField input)
    {
        string finalString = input.text.Trim();
        input.text = finalString;
    }

    private void openRegistrationErrorMessage(string desctiption)
    {
        registrationErrorMessage.SetActive(true);
        registrationErrorMessage.GetComponent<Text>().text = desctiption;
    }

    /// <summary>
    /// A null response is treated as an unreachable server.
    /// </summary>
    private void callBackCreateButton<T>(T responceObj) where T : REGISTRATION_Output
    {

        if (responceObj == null)
        {
            openRegistrationErrorMessage("Сервер недоступен");
            return;
        }

        // Only the "duplicateLogin" error gets its own message. Other errors and unknown types
        // fall through to the generic failure text.
        if (responceObj.message.type.Equals(MESSAGE_TYPE.ERROR) &&
            responceObj.message.description.Equals("duplicateLogin"))
        {
            openRegistrationErrorMessage("Этот логин уже занят!");
        }
        else if (responceObj.message.type.Equals(MESSAGE_TYPE.OK))
        {
            // The flag is set before the scene changes so the authorization scene can read the
            // registration result.
            ClientMetadata.isRegistrationSuccessful = true;
            loadAuthorizationScene();
        }
        else
        {
            openRegistrationErrorMessage("Не удалось зарегистрироваться");
        }
    }

    public void createButton()
    {
        // Clears any earlier error, so only the first failing check below is shown.
        registrationErrorMessage.SetActive(false);
        string nickValue = nickField.text;
        string loginValue = loginField.text;
        string passwordValue = passwordField.text;
        string repeatPasswordValue = repeatPasswordField.text;
        string firstNameValue = firstNameField.text;
        string lastNameValue = lastNameField.text;

        // The repeat field is not checked here, but the equality check below still catches it when
        // it is empty.
        if (String.IsNullOrWhiteSpace(nickValue) || String.IsNullOrWhiteSpace(loginValue) || String.IsNullOrWhiteSpace(passwordValue) ||
            String.IsNullOrWhiteSpace(firstNameValue) || String.IsNullOrWhiteSpace(lastNameValue))
        {
            openRegistrationErrorMessage("Заполните все поля!");
            return;
        }

        if (!repeatPasswordValue.Equals(passwordValue))
        {
            openRegistrationErrorMessage("Пароли не совпадают!");
            return;
        }

        if (passwordValue.Length < 8)
        {
            openRegistrationErrorMessage("Пароль не может быть меньше 8ми символов!");
            return;
        }

        // Needs at least one uppercase letter or one character that is neither a letter nor a
        // digit. "abcdefg1" is rejected and "abcdefg!" is accepted.
        if (!passwordValue.Any(item => (char.IsLetter(item) && char.IsUpper(item)) || !char.IsLetter(item) && !char.IsDigit(item)))
        {
            openRegistrationErrorMessage("Пароль должен содержать хотя бы один специальный символ или букву в верхнем регистре.");
            return;
        }

        // Indexing [0] cannot fail here because the whitespace check above guarantees both strings
        // are non-empty.
        if (Char.IsNumber(nickValue[0]) || Char.IsNumber(loginValue[0]))
        {
            openRegistrationErrorMessage("Никнейм и Логин не могут начинаться с цифр.");
            return;
        }

        // The nickname may hold letters, digits and whitespace. char.IsLetter also accepts
        // non-Latin letters.
        if (nickValue.Any(item => (!char.IsLetter(item) && !char.IsDigit(item) && !char.IsWhiteSpace(item))))
        {
            openRegistrationErrorMessage("Никнейм не может содержать спецсимволов.");
            return;
        }

        // The login allows only letters and digits, with no spaces.
        if (loginValue.Any(item => !char.IsLetter(item) && !char.IsDigit(item)))
        {
            openRegistrationErrorMessage("Логин не может содержать спецсимволов и пробелов.");
            return;
        }

        if (firstNameValue.Any(item => !char.IsLetter(item) && !char.IsWhiteSpace(item)) ||
            lastNameValue.Any(item => !char.IsLetter(item) && !char.IsWhiteSpace(item)))
        {
            openRegistrationErrorMessage("Имя и Фамилия не могут содержать спецсимволы и цифры.");
            return;
        }


        REGISTRATION_Input requestModel = new REGISTRATION_Input();
        requestModel.nick = nickValue;
        requestModel.login = loginValue;
        requestModel.password = passwordValue;
        requestModel.firstName = firstNameValue;
        requestModel.lastName = lastNameValue;
        // The reply arrives asynchronously in callBackCreateButton.
        API.callRegistration<REGISTRATION_Input, REGISTRATION_Output>(requestModel, callBackCreateButton);

    }

    public void backButton()
    {
        ClientMetadata.isRegistrationSuccessful = false;
        loadAuthorizationScene();
    }

    /// <summary>
    /// Clears every field before leaving, so the form is blank if the scene is loaded again.
    /// </summary>
    private void loadAuthorizationScene()
    {
        nickField.text = "";
        loginField.text = "";
        passwordField.text = "";
        repeatPasswordField.text = "";
        firstNameField.text = "";
        lastNameField.text = "";
        SceneManager.LoadScene("Scenes/Аuthorization/Аuthorization");
    }

}
