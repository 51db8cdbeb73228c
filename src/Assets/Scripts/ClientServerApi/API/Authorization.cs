/*
 * Drives the login screen. It reads the login and password fields, posts them with the client
 * version through API.callAutorisation, and on a confirmed reply stores the returned user info in
 * ClientMetadata and opens the main menu. Failures and server warnings are shown in a single
 * message label, which Start also reuses to announce a successful registration.
 */
using Kernel;
using Kernel.ServerCommunication;
using Kernel.ServerCommunication.AUTHORIZATION_;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/*
 * Обработка экрана авторизации
 */
public class Authorization : MonoBehaviour {

    [SerializeField] private GameObject loginInputField;    // поле вводы логина
    [SerializeField] private GameObject passwordInputField; // поле для ввода пароля
    [SerializeField] private GameObject errorMessage;       // сообщение об ошибке

    /*
     * Awake вызывается каждый свапнутый объект 1 раз, даже если он его не активный
     */
    private void Awake() {
        // Awake runs before Start, so this initialization happens before Start reads
        // ClientMetadata.
        InitializerStatics.initializeDuringAuthorization();
    }

    private void Start() {
        if (ClientMetadata.isRegistrationSuccessful) {
            openAuthorizationErrorMessage("Регистрация прошла успешно!");
        }
    }

    /*
     * Взаимодействие с сервером
     */

    private void callBackSingInButton<T>(T responceObj) where T : AUTHORIZATION_Output{

      // API hands the callback null when the request or its response failed.
      if(responceObj == null) {
            openAuthorizationErrorMessage("Сервер недоступен");
            return;
        }

      if(responceObj.message.type.Equals(MESSAGE_TYPE.WARNING)) {
            // Only these descriptions produce a message. Other warnings leave the label hidden,
            // because onClickSingInButton hid it before sending.
            switch (responceObj.message.description) {
                case "version": openAuthorizationErrorMessage("Клиент устарел! Обновитесь"); break;
                case "invalidCredentials":
                case "noMatches": openAuthorizationErrorMessage("Учетной записи не существует"); break;
                default: break;
            }  
        }

        if(responceObj.message.type.Equals(MESSAGE_TYPE.CONFIRMATION)){
            ClientMetadata.userInfo = responceObj.userInfo;
            SceneManager.LoadScene("Scenes/MainMenu/MainMenu");
        }
    }

    /*
     * Обработка нажатий
     */

    // нажать на кнопку авторизации
    public void onClickSingInButton() {

        string _login = loginInputField.GetComponent<InputField>().text;
        string _password = passwordInputField.GetComponent<InputField>().text;
        // Hides any earlier message so that a stale error isn't shown while the new request is
        // pending.
        errorMessage.SetActive(false);

        var input = new AUTHORIZATION_Input {
            login = _login,
            password = _password,
            version = "<CLIENT_VERSION_KEY>"
        };

        API.callAutorisation<AUTHORIZATION_Input, AUTHORIZATION_Output>(input, callBackSingInButton);
    }

    public void cancelButton() {
        Application.Quit();
    }

    // нажать на кнопку регистрации
    public void onClickRegistrationButton() {
        SceneManager.LoadScene("Scenes/Registration/Registration");
    }


    /*
     * Функции обработки
     */

    // Сообщение о ошибке авторизации
    private void openAuthorizationErrorMessage(string desctiption) {
       
        errorMessage.SetActive(true);
        errorMessage.GetComponent<Text>().text = desctiption;
    }
}
