/*
 * Declares a platform EEA region check that takes validation methods and reports the status
 * through a callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyMobile.Internal;
using EasyMobile.Internal.Privacy;

namespace EasyMobile.Internal.Privacy
{
    internal interface IPlatformEEARegionValidator
    {
        void ValidateEEARegionStatus(List<EEARegionValidationMethods> methods, System.Action<EEARegionStatus> callback);
    }
}
