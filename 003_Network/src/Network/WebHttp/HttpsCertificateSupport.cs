using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace SyleRen.Network.Http
{
    public static class HttpsCertificateSupport
    {
        public static bool IsUseCustomCertificateValidationCallback
        {
            get { return HttpsCertificateSupport.isUseCustomCertificateValidationCallback; }
            set
            {
                if (value == true)
                {
                    // 오류 없는 인증서만 통과시키는 delegate를 ServicePointManager에 등록
                    // The net/https implementation for Android doesn't seem to properly callback customer certificate
                    // validation callbacks, so we need to remove any when this happens.
                    // From: http://answers.unity3d.com/questions/801716/unitywebrequest-how-to-handle-https-request-for-an.html

                    if (false == isUseCustomCertificateValidationCallback)
                    {
                        isUseCustomCertificateValidationCallback = true;
                        System.Net.ServicePointManager.ServerCertificateValidationCallback += HttpsCertificateSupport.CustomCertificateValidationCallback;
                    }
                }
                else
                {
                    if (true == isUseCustomCertificateValidationCallback)
                    {
                        isUseCustomCertificateValidationCallback = false;
                        System.Net.ServicePointManager.ServerCertificateValidationCallback -= HttpsCertificateSupport.CustomCertificateValidationCallback;
                    }
                }
            }
        }

        static bool CustomCertificateValidationCallback(System.Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            bool isOk = false;
            // If there are errors in the certificate chain, look at each error to determine the cause.
            switch (sslPolicyErrors)
            {
                case SslPolicyErrors.RemoteCertificateNotAvailable:
                case SslPolicyErrors.RemoteCertificateNameMismatch:
                case SslPolicyErrors.RemoteCertificateChainErrors:
                    // ensure that certificate was actually received
                    isOk = false;
                    break;

                case SslPolicyErrors.None:
                    {
                        isOk = true;
                    }
                    break;
            }

            return isOk;
        }

        static bool isUseCustomCertificateValidationCallback;
    }
}
