/*
 * Base for components told the outcome of SDK initialisation and of login; subclasses must
 * implement all four success and failure callbacks.
 */
using UnityEngine;

public abstract class LoginListener : MonoBehaviour
{
    /// <summary>
    /// 初始化成功
    /// </summary>
    public abstract void InitSDKSuccessful();
    
    /// <summary>
    /// 初始化失败
    /// </summary>
    public abstract void InitSDKFail();
    
    
    
    /// <summary>
    /// 登录成功
    /// </summary>
    public abstract void LoginSuccess();

    /// <summary>
    /// 登录失败
    /// </summary>
    public abstract void LoginFail();
}
