using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ABM
{
    /// <summary>
    /// The boot object's starter: sets up the asset bundles, reports the boot milestones and loads
    /// the Login scene. mainAssembly is the game assembly once LoginView has loaded it.
    /// </summary>
    public class AssetBundleBoot : MonoBehaviour
    {
        public static Assembly mainAssembly;

        void Start()
        {
            MyTD.Instance.OnTDInit();
            MyTD.Instance.OnStart();
            AssetBundleManager.Initialize();
            MyTD.Instance.OnInitializeABM();
            MyTD.Instance.OnLoadLogin();
            SceneManager.LoadScene("Login");
        }
    }
}
