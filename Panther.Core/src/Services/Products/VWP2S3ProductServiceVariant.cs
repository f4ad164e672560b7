/*
 * Inherits the VWP2S17 service variant and sets minimum API version 5.3.
 */
using System;

namespace Panther.Core.Services.Products
{
    public class VWP2S3ProductServiceVariant : VWP2S17ProductServiceVariant
    {
        public override Version MinimumSupportedAPIVersion { get; set; } = new Version("5.3");
    }
}
