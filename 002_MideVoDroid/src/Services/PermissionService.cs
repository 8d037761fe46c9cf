/*
 * Answers shared code's permission queries on Android. The two push methods wait 10 ms and then
 * complete without registering or prompting, and AllowedPushPermission always reports true. Each
 * Allowed…Permission check asks the application context whether one manifest permission is granted
 * on API 23 and above. Below API 23 it reports true, because permissions there are granted at
 * install. None of these methods requests a permission; they only read the current state, and each
 * call reflects any change the user has made in settings since.
 */
using AndroidX.Core.App;
using MideVo.Utilities;
using System;
using Android.OS;
using System.Threading.Tasks;
using Android.Content.PM;

namespace MideVo.Droid.Services
{
    public class PermissionService : IPermissionService
    {
        public async Task RegisterPushNotification()
        {
            // ディレイしないとエラーが出る
            await Task.Delay(10).ConfigureAwait(false);

            return;
        }

        public async Task<bool> AllowedPushPermission()
        {
            // ディレイしないとエラーが出る
            await Task.Delay(10).ConfigureAwait(false);

            // The result is a constant and does not depend on notification settings.
            return true;
        }


        // 機能ごとの権限関係

        public bool AllowedLocationPermission()
        {
            // api23以上はアクセス制限の概念がある
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                // Only fine location is checked, so an app granted just coarse location gets
                // false.
                if (Android.App.Application.Context.CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            // Reached only on API 23 or later when the permission is not granted.
            return false;
        }

        public bool AllowedPhonePermission()
        {
            // api23以上はアクセス制限の概念がある
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                // Checks the permission to place calls directly, not to read phone state.
                if (Android.App.Application.Context.CheckSelfPermission(Android.Manifest.Permission.CallPhone) == Permission.Granted)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        public bool AllowedReadContactPermission()
        {
            // api23以上はアクセス制限の概念がある
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                // Reflects only read access to contacts; write access is not checked.
                if (Android.App.Application.Context.CheckSelfPermission(Android.Manifest.Permission.ReadContacts) == Permission.Granted)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        public bool AllowedReadCalendarsPermission()
        {
            // api23以上はアクセス制限の概念がある
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                // Reflects only read access to calendars.
                if (Android.App.Application.Context.CheckSelfPermission(Android.Manifest.Permission.ReadCalendar) == Permission.Granted)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        public bool AllowedCameraPermission()
        {
            // api23以上はアクセス制限の概念がある
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                // Granted camera access is all that is checked here.
                if (Android.App.Application.Context.CheckSelfPermission(Android.Manifest.Permission.Camera) == Permission.Granted)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        public bool AllowedReadPhotoLibraryPermission()
        {
            // api23以上はアクセス制限の概念がある
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                // Photo access is judged by READ_EXTERNAL_STORAGE.
                if (Android.App.Application.Context.CheckSelfPermission(Android.Manifest.Permission.ReadExternalStorage) == Permission.Granted)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            // Reached only on API 23 or later when storage read access is denied.
            return false;
        }
    }
}
