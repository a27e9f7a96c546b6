/*
 * Opens a tweet page with the given text, escaped for the URL query.
 */
using UnityEngine;
using System;

public class Share : MonoBehaviour
{
    // Twitter の投稿画面を開く.
    public void Twitter( string text )
    {
        Application.OpenURL( "https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString( text ) );
    }
}
