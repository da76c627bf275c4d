/*
 * Turns on Swagger generation and the Swagger UI for the global Web API configuration. The
 * document is titled with version "v1" and draws descriptions from the XML documentation file that
 * the build writes into bin.
 */
using System;
using System.Web.Http;
using Swashbuckle.Application;

namespace DraraTro
{
    public class SwaggerConfig
    {
        public static void Register()
        {
            var thisAssembly = typeof(SwaggerConfig).Assembly;

            GlobalConfiguration.Configuration
                .EnableSwagger(c =>
                {
                    c.SingleApiVersion("v1", "DraraTro");
                    // The path is built from the application base directory, so the XML
                    // documentation output must be named DraraTro.xml.
                    c.IncludeXmlComments(string.Format("{0}\\bin\\DraraTro.xml", AppDomain.CurrentDomain.BaseDirectory));
                })
                .EnableSwaggerUi(c =>
                {
                });
        }
    }
}
