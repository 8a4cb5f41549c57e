/*
 * Reads the latest AppConfig model and saves one on a login user's behalf.
 */
using BELTATRO.Core.Interfaces;
using BELTATRO.Core.Infra.Model;

namespace BELTATRO.Core.Infra.Interfaces
{
    public interface IAppConfigService
    {
        AppConfig GetLatestAppConfig();
        void UpdateAppConfig(AppConfig appConfig, ILoginUser loginUser);
    }
}
