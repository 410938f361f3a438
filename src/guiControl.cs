using UnityEngine;

public class guiControl : MonoBehaviour {

 /// <summary>
 /// The cross-derived scale: xval*ydashval, which equals (w/h)*(pageres/w) = pageres/h.
 /// </summary>
 public static float zval;// toatal scale value
 public static float xval;// pixel in width to pixel in hight
 public static float xdashval;
 public static float ydashval;
 public static float buttonwidth;//left buttons
 public static float buttonheight;// left buttons
 public static float pageres;// resolution of each page
 public static float minscreen;// screen width/height whicheveris smaller and supporting resolution







public static void  xfun ( float buttonwidth ,  float buttonheight  ){
xval= buttonwidth/buttonheight;
}
public static void  xdashfun ( float buttonwidth,float pageres,float minscreen  ){
xdashval= buttonwidth*minscreen/pageres;
}
public static void  ydashfun ( float minscreen,float xdashval  ){
ydashval= minscreen/xdashval;
}
public static void  zfun (){
zval= xval*ydashval;
}
/// <summary>
/// Order matters: ydashfun reads the xdashval that xdashfun sets, and zfun reads both results. A
/// zero buttonheight or xdashval yields infinity, not an exception. Example: w 100, h 50, pageres
/// 1000, minscreen 500 gives x'=50, y'=10, z=20.
/// </summary>
public static void buttoncalculations( float buttonwidth , float buttonheight ,float pageres ,float minscreen ){

xfun(buttonwidth,buttonheight);
xdashfun(buttonwidth,pageres,minscreen);
ydashfun(minscreen,xdashval);
zfun();
}




// Use this for initialization
void Start () {
}

// Update is called once per frame
void Update (){
}
}
