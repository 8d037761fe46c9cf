/*
 * Registers Android implementations of the app's platform interfaces with the Prism container, so
 * shared code can resolve them through their interfaces.
 */
using Prism.Ioc;
using MideVo.Utilities;
using MideVo.Droid.Services;

namespace MideVo.Droid
{
    public class AndroidInitializer : Prism.IPlatformInitializer
    {
        /// <summary>
        /// Registers the type.
        /// </summary>
        /// <param name="container">Container.</param>
        public void RegisterTypes(IContainerRegistry container)
        {
            container.Register<IPermissionService, PermissionService>();
                container.Register<IPlatformService, PlatformService>();
                container.Register<IBarcodeService, BarcodeService>();
                container.Register<IV1UserInfoService, V1UserInfoService>();
                container.Register<IGoogleAnalytics, GoogleAnalytics >();
                // The global:: qualifier picks the ImageService class declared outside any
                // namespace.
                container.Register<IImageService, global::ImageService>();
        }
    }
}
