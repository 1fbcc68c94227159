/*
 * Tracks which balls and environments the player owns and has selected, and applies the selected
 * ones by writing textures, a glow tint, friction and bounciness into shared materials. Shop
 * screens pass parallel arrays of UI elements, indexed like TotalBallsinGame or TotalEnvironments,
 * into the unlock and check methods. Those methods update the ownership flags, refresh the
 * elements, charge coins through InGameCoinManager and save each flag as an integer under keys
 * such as "BallisSelected" plus the index. On Start the saved flags are read back and the selected
 * items applied, and SetBallAndEnvironmentBackToSelectedState later reapplies them from the
 * in-memory flags.
 */
using UnityEngine;
using SmartLocalization;

public class BallandEnvironmentManager : MonoBehaviour 
{
		/// <summary>
		/// Ball definitions. The position in this array is the index used by the UI arrays and in
		/// the save keys, so reordering it changes which saved flags belong to which ball.
		/// </summary>
		public BallHandling[] TotalBallsinGame;
		public Material BallMaterial;
		public Material BallGlowMaterial;
		/// <summary>
		/// Shared physics material whose friction and bounciness are overwritten with the selected
		/// ball's values.
		/// </summary>
		public PhysicMaterial BallPhysicsMaterial;
		public EnvironmentHandling[] TotalEnvironments;
		/// <summary>
		/// Materials 1, 3, 4, 6 and 7 receive an environment's first texture, and materials 2 and 5
		/// receive its second.
		/// </summary>
		public Material EnvironmentMaterial1;
		public Material EnvironmentMaterial2;
		public Material EnvironmentMaterial3;
		public Material EnvironmentMaterial4;
		public Material EnvironmentMaterial5;
		public Material EnvironmentMaterial6;
		public Material EnvironmentMaterial7;
		/// <summary>
		/// Receives the selected environment's text colour on its "_Color" property.
		/// </summary>
		public Material Textmeshesmaterial;
		/// <summary>
		/// Unlock counter, incremented on each ball purchase and saved under "BallCount";
		/// environemntcount does the same under "environemntcount".
		/// </summary>
		public int ballcount;
		public int environemntcount;
		public static BallandEnvironmentManager instance=null;
		private MainGameManager maingamemanager;
		private GameSaveManager gamesavemanager;
		private InGameCoinManager coinmanager;
		
		/// <summary>
		/// Publishes this component as the static instance as soon as it wakes, so a later instance
		/// replaces an earlier one.
		/// </summary>
		void Awake()
		{
				instance = this;
		}
		
		/// <summary>
		/// Start runs after the Awake of the objects active in the scene. Every later method uses
		/// the managers cached here, so those methods must not be called before Start.
		/// </summary>
		void Start()
		{	
				maingamemanager=MainGameManager.instance;
				gamesavemanager=GameSaveManager.instance;
				coinmanager=InGameCoinManager.instance;
				RetrievingAllDataAfterSaving();
		}
		
		
		/// <summary>
		/// Buys or selects the ball at index. The first branch runs when the ball is locked and its
		/// BallValue is at most TotalCoinsInGame, or whenever pLock is true, because &amp;&amp;
		/// binds before ||. For example, with BallValue 500 and 750 coins the ball is unlocked and
		/// selected, and -500 is passed to UpdateTotalCoinValue. An owned ball takes the second
		/// branch, which only moves the selection. A locked ball the player cannot afford, with
		/// pLock false, changes nothing. A UI array may be null and is then skipped; otherwise it
		/// needs an element at every index of TotalBallsinGame.
		/// </summary>
		public void UnlockBallFromShop(int index,GUIText[] temptext,GameObject[] buttonobj,GUITexture[] bgtexture,GUIText[] Coinvalue,GUITexture[] goldbar,bool pLock=false)
		{
				if(TotalBallsinGame[index].isAvailable == false && TotalBallsinGame[index].BallValue <= coinmanager.TotalCoinsInGame || pLock)
				{
						TotalBallsinGame[index].isAvailable = true;
						TotalBallsinGame[index].isSelected = true;

						// The shop manager is notified only when the shop screen clone is present
						// in the scene.
						if(GameObject.Find("ShopScreen_1(Clone)"))
						{
								ShopScreenGUIItemsManager.instance.VideoLimitOver();
						}

						if(bgtexture!=null)
						{
								bgtexture[index].texture = maingamemanager.SelectedStateTexture;
						}

						if(temptext!=null)
						{
								temptext[index].fontSize = 54;
								temptext[index].text = LanguageManager.Instance.GetTextValue("Selected");
								temptext[index].color = maingamemanager.selectedStateColor;
						}
									
						if(buttonobj!=null)
						{
								buttonobj[index].GetComponent<GUIItemButton>().setDisabled(true);
						}
				
						if(Coinvalue!=null)
						{
								Coinvalue[index].text = string.Empty;
						}
					
						if(goldbar!=null)
						{
								goldbar[index].gameObject.SetActive(false);
						}
						
						// Coins are charged only for a purchase; an unlock with pLock costs
						// nothing.
						if(!pLock)
						{
								coinmanager.UpdateTotalCoinValue(-TotalBallsinGame[index].BallValue);
						}
						
						// SetCurrentBall comes after isAvailable is set to true, because it skips
						// balls that are not available.
						SetCurrentBall(TotalBallsinGame[index].BallName);
						gamesavemanager.UpdateIntDataInDevice("BallisAvailable"+index,1,false);
						gamesavemanager.UpdateIntDataInDevice("BallisSelected"+index,1,false);
						
						// Deselects every other owned ball in memory, in the UI and in storage, so
						// the new ball is the only owned ball left selected. Locked balls are not
						// touched.
						for(int i=0;i<TotalBallsinGame.Length;i++)
						{
								if(i != index)
								{
										if(TotalBallsinGame[i].isAvailable == true)
										{
												TotalBallsinGame[i].isSelected = false;										
												if(temptext!=null)
												{
														temptext[i].fontSize = 54;
														temptext[i].text = LanguageManager.Instance.GetTextValue("Select");
														temptext[i].color = Color.white;
												}
							
												if(bgtexture!=null)
												{
														bgtexture[i].texture = maingamemanager.NormalStateTexture;
												}
							
												if(buttonobj!=null)
												{
														buttonobj[i].GetComponent<GUIItemButton>().setDisabled(false);
												}
												gamesavemanager.UpdateIntDataInDevice("BallisSelected"+i,0,false);
										}
								}
						}	
						// Reports the unlock as the ball's type name plus "Unlock", and as a
						// separate event prefixed with "Unlocks_Ball_".
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,TotalBallsinGame[index].BallTypeName+"Unlock",null);
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Unlocks_Ball_"+TotalBallsinGame[index].BallTypeName,null);
						// The count rises once per unlock, including unlocks with pLock. It is
						// saved before the achievement list is updated.
						ballcount++;
						gamesavemanager.UpdateIntDataInDevice("BallCount",ballcount,false);
						ScoreManager.instance.UpdateAchievementList(6);	
				}
				else if(TotalBallsinGame[index].isAvailable == true)
				{
						// Owned ball: nothing is charged. Every other owned ball is deselected,
						// and the ball at index is marked selected, applied through
						// SetCurrentBall, saved with 1 and reported as a "Select" event.
						for(int i=0;i<TotalBallsinGame.Length;i++)
						{
								if(i != index)
								{
										if(TotalBallsinGame[i].isAvailable == true)
										{
												TotalBallsinGame[i].isSelected = false;
												if(temptext!=null)
												{
														temptext[i].fontSize = 54;
														temptext[i].text = LanguageManager.Instance.GetTextValue("Select");
														temptext[i].color = Color.white;
												}
							
												if(bgtexture!=null)
												{
														bgtexture[i].texture = maingamemanager.NormalStateTexture;
												}
							
											if(buttonobj!=null)
											{
													buttonobj[i].GetComponent<GUIItemButton>().setDisabled(false);
											}
											gamesavemanager.UpdateIntDataInDevice("BallisSelected"+i,0,false);
										}
								}
								else
								{
										TotalBallsinGame[i].isSelected = true;
										SetCurrentBall(TotalBallsinGame[i].BallName);
										if(bgtexture!=null)
										{
												bgtexture[i].texture = maingamemanager.SelectedStateTexture;
										}
					
										if(temptext!=null)
										{
												temptext[i].fontSize = 54;
												temptext[i].text = LanguageManager.Instance.GetTextValue("Selected");
												temptext[i].color = maingamemanager.selectedStateColor;
										}
					
										if(buttonobj!=null)
										{	
												buttonobj[i].GetComponent<GUIItemButton>().setDisabled(true);        
										}
										gamesavemanager.UpdateIntDataInDevice("BallisSelected"+i,1,false);

										ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,TotalBallsinGame[i].BallTypeName+"Select",null);
								}
						}
				}	
		}
		
		/// <summary>
		/// Applies the named ball to the shared materials by matching BallName. Nothing changes if
		/// no available ball has that name, and if several available balls share a name the last
		/// one in the array wins.
		/// </summary>
		public void SetCurrentBall(string BallName)
		{
				foreach(BallHandling Ball in TotalBallsinGame)
				{
						if(Ball.BallName == BallName)
						{
								if(Ball.isAvailable == true)
								{
										BallMaterial.mainTexture = Ball.BallTexture;
										Color ambientTemp = BallGlowMaterial.GetColor("_TintColor");
										ambientTemp = Ball.GlowColor;
										BallGlowMaterial.SetColor("_TintColor",ambientTemp);
										BallPhysicsMaterial.dynamicFriction = Ball.balldynamicfriction;
										BallPhysicsMaterial.staticFriction = Ball.ballstaticfriction;
										BallPhysicsMaterial.bounciness = Ball.ballbouncines;
								}
						}
				}
		}
		
		/// <summary>
		/// Refreshes every shop entry from the flags without changing ownership. Unlike
		/// UnlockBallFromShop, the arrays are not null-checked, so all five must be non-null and at
		/// least as long as TotalBallsinGame. A selected ball shows "Selected" with a disabled
		/// button, any other owned ball shows "Select", and a locked ball shows "UnLock".
		/// </summary>
		public void CheckBallUnlocked(GUIText[] temptext,GameObject[] buttonobj,GUITexture[] bgtexture,GUIText[] Coinvalue,GUITexture[] goldbar)
		{
				for(int i=0;i<TotalBallsinGame.Length;i++)
				{
						if(TotalBallsinGame[i].isAvailable == true)
						{
								if(TotalBallsinGame[i].isSelected == true)
								{
										temptext[i].fontSize = 54;
										temptext[i].text = LanguageManager.Instance.GetTextValue("Selected");
										temptext[i].color = maingamemanager.selectedStateColor;
										bgtexture[i].texture = maingamemanager.SelectedStateTexture;
										buttonobj[i].GetComponent<GUIItemButton>().setDisabled(true);
										Coinvalue[i].text = string.Empty;
										goldbar[i].gameObject.SetActive(false);
										// Writes the current flag back, so storage matches memory
										// after each refresh.
										gamesavemanager.UpdateIntDataInDevice("BallisSelected"+i,1,false);
								}
								else
								{
										temptext[i].fontSize = 54;
										temptext[i].text = LanguageManager.Instance.GetTextValue("Select");
										temptext[i].color = Color.white;
										bgtexture[i].texture = maingamemanager.NormalStateTexture;
										buttonobj[i].GetComponent<GUIItemButton>().setDisabled(false);
										Coinvalue[i].text = string.Empty;
										goldbar[i].gameObject.SetActive(false);
										gamesavemanager.UpdateIntDataInDevice("BallisSelected"+i,0,false);
								}
						}
						else
						{
								temptext[i].fontSize = 54;
								temptext[i].text = LanguageManager.Instance.GetTextValue("UnLock");
								temptext[i].color = Color.white;
								bgtexture[i].texture = maingamemanager.NormalStateTexture;
								buttonobj[i].GetComponent<GUIItemButton>().setDisabled(false);
								// A locked ball also has its availability flag saved as 0.
								gamesavemanager.UpdateIntDataInDevice("BallisAvailable"+i,0,false);

								// The price and gold bar are shown only in Custom builds; other
								// build types hide both.
								if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
								{
										goldbar[i].gameObject.SetActive(true);
										Coinvalue[i].text = TotalBallsinGame[i].BallValue.ToString();
								}
								else
								{
										goldbar[i].gameObject.SetActive(false);
										Coinvalue[i].text = string.Empty;
								}
						}
				}
		}
		
		/// <summary>
		/// In Custom builds this writes each ball's price into CoinValuetext; in other builds it
		/// hides those texts. The array must be at least as long as TotalBallsinGame.
		/// </summary>
		public void AssignBallCoinvalue(GUIText[] CoinValuetext)
		{
				for(int i=0;i<TotalBallsinGame.Length;i++)
				{
						if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom )
						{
								CoinValuetext[i].text = TotalBallsinGame[i].BallValue.ToString();
						}
						else
						{
								CoinValuetext[i].gameObject.SetActive(false);
						}
				}
		}
		
		/// <summary>
		/// Shows the selected ball's SelectedBallTexture. If several balls are flagged as selected
		/// the last one wins, and if none is flagged the texture is left unchanged.
		/// </summary>
		public void SetSelectedBallInSelectionScreen(GUITexture BallTexture)
		{
				foreach(BallHandling Ball in TotalBallsinGame)
				{
						if(Ball.isSelected == true)
						{
								BallTexture.texture = Ball.SelectedBallTexture;
						}
				}
		}
		
		/// <summary>
		/// Follows the same purchase and selection rules as UnlockBallFromShop, including the pLock
		/// bypass and the free unlock. Here, however, every UI array is used directly and must be
		/// non-null, and VideoLimitOver is called whenever the first branch runs.
		/// </summary>
		public void UnlockEnvironmentFromShop(int index,GUIText[] temptext,GameObject[] buttonobj,GUITexture[] bgtexture,GUIText[] Coinvalue,GUITexture[] goldbar,bool pLock=false)
		{
				if(TotalEnvironments[index].isAvailable == false && TotalEnvironments[index].EnvironmentValue <= coinmanager.TotalCoinsInGame || pLock)
				{
						ShopScreenGUIItemsManager.instance.VideoLimitOver();
						TotalEnvironments[index].isAvailable = true;
						TotalEnvironments[index].isSelected = true;
						temptext[index].fontSize = 54;
						temptext[index].text = LanguageManager.Instance.GetTextValue("Selected");
						bgtexture[index].texture = MainGameManager.instance.SelectedStateTexture ;
						Coinvalue[index].text = string.Empty;
						goldbar[index].gameObject.SetActive(false);
						temptext[index].color = MainGameManager.instance.selectedStateColor;
						buttonobj[index].GetComponent<GUIItemButton>().setDisabled(true);

						// Called after isAvailable is set, because SetCurrentEnvironment ignores
						// unavailable environments.
						SetCurrentEnvironment(TotalEnvironments[index].EnvironmentName);

						if(!pLock)
						{
								coinmanager.UpdateTotalCoinValue(-TotalEnvironments[index].EnvironmentValue);	
						}
						
						gamesavemanager.UpdateIntDataInDevice("EnvironmentisAvailable"+index,1,false);
						gamesavemanager.UpdateIntDataInDevice("EnvironmentisSelected"+index,1,false);
						for(int i=0;i<TotalEnvironments.Length;i++)
						{
								if(i != index)
								{
										if(TotalEnvironments[i].isAvailable == true)
										{
												TotalEnvironments[i].isSelected = false;
												bgtexture[i].texture = MainGameManager.instance.NormalStateTexture;
												temptext[i].fontSize = 54;
												temptext[i].text = LanguageManager.Instance.GetTextValue("Select");
												temptext[i].color = Color.white;
												buttonobj[i].GetComponent<GUIItemButton>().setDisabled(false);
												gamesavemanager.UpdateIntDataInDevice("EnvironmentisSelected"+i,0,false);
										}
								}
						}
			
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,TotalEnvironments[index].EnvironmentTypeName+"Unlock",null);
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Unlocks_Environment_"+TotalEnvironments[index].EnvironmentTypeName,null);
						// Counts the unlock and saves it under "environemntcount" before the
						// achievement list is updated.
						environemntcount++;
						gamesavemanager.UpdateIntDataInDevice("environemntcount",environemntcount,false);
						ScoreManager.instance.UpdateAchievementList(6);	
				}
				else if(TotalEnvironments[index].isAvailable == true)
				{
						for(int i=0;i<TotalEnvironments.Length;i++)
						{
								if(i != index)
								{
										if(TotalEnvironments[i].isAvailable == true)
										{
												TotalEnvironments[i].isSelected = false;
												bgtexture[i].texture = MainGameManager.instance.NormalStateTexture ;
												temptext[i].fontSize = 54;
												temptext[i].text = LanguageManager.Instance.GetTextValue("Select");
												temptext[i].color = Color.white;
												buttonobj[i].GetComponent<GUIItemButton>().setDisabled(false);
												gamesavemanager.UpdateIntDataInDevice("EnvironmentisSelected"+i,0,false);
										}
								}
								else
								{
										SetCurrentEnvironment(TotalEnvironments[i].EnvironmentName);
										TotalEnvironments[i].isSelected = true;
										bgtexture[i].texture = MainGameManager.instance.SelectedStateTexture;
										temptext[i].fontSize = 54;
										temptext[i].text = LanguageManager.Instance.GetTextValue("Selected");
										temptext[i].color = MainGameManager.instance.selectedStateColor;
										buttonobj[i].GetComponent<GUIItemButton>().setDisabled(true);
										gamesavemanager.UpdateIntDataInDevice("EnvironmentisSelected"+i,1,false);

										ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,TotalEnvironments[i].EnvironmentTypeName+"Select",null);
								}
						}
				}	
		}
		
		/// <summary>
		/// Applies the named environment if it is available. Materials 1, 3, 4, 6 and 7 get
		/// EnvironmentTexture1, materials 2 and 5 get EnvironmentTexture2, and the text material's
		/// "_Color" takes textcolor. If no name matches, the materials are left unchanged.
		/// </summary>
		public void SetCurrentEnvironment(string EnvName)
		{
				foreach(EnvironmentHandling Env in TotalEnvironments)
				{
						if(Env.EnvironmentName == EnvName)
						{
								if(Env.isAvailable == true)
								{
										EnvironmentMaterial1.mainTexture = Env.EnvironmentTexture1;
										EnvironmentMaterial2.mainTexture = Env.EnvironmentTexture2;
										EnvironmentMaterial3.mainTexture = Env.EnvironmentTexture1;
										EnvironmentMaterial4.mainTexture = Env.EnvironmentTexture1;
										EnvironmentMaterial5.mainTexture = Env.EnvironmentTexture2;
										EnvironmentMaterial6.mainTexture = Env.EnvironmentTexture1;
										EnvironmentMaterial7.mainTexture = Env.EnvironmentTexture1;			

										Color ambientTemp = Textmeshesmaterial.GetColor("_Color");
										ambientTemp = Env.textcolor;
										Textmeshesmaterial.SetColor("_Color",ambientTemp);
								}
						}
				}
		}	
		
		/// <summary>
		/// Refreshes each environment entry without null checks on the arrays. A selected entry
		/// shows "Selected" and disables its button. Any other owned entry gets the "Select" label
		/// only in Custom builds. A locked entry always shows its price text, but only Custom
		/// builds set the "UnLock" label and show the gold bar.
		/// </summary>
		public void CheckEnvironmentUnlocked(GUIText[] temptext,GameObject[] buttonobj,GUITexture[] bgtexture,GUIText[] Coinvalue,GUITexture[] goldbar)
		{
				for(int i=0;i<TotalEnvironments.Length;i++)
				{
						if(TotalEnvironments[i].isAvailable == true)
						{
								if(TotalEnvironments[i].isSelected == true)
								{
										temptext[i].fontSize = 54;
										temptext[i].text = LanguageManager.Instance.GetTextValue("Selected");
										temptext[i].color = MainGameManager.instance.selectedStateColor;
										bgtexture[i].texture = MainGameManager.instance.SelectedStateTexture;
										buttonobj[i].GetComponent<GUIItemButton>().setDisabled(true);
										Coinvalue[i].text = string.Empty;
										goldbar[i].gameObject.SetActive(false);
										gamesavemanager.UpdateIntDataInDevice("EnvironmentisSelected"+i,1,false);
								}
								else
								{
										if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
										{
												temptext[i].fontSize = 54;
												temptext[i].text = LanguageManager.Instance.GetTextValue("Select");
												temptext[i].color = Color.white;
										}
										
										bgtexture[i].texture = MainGameManager.instance.NormalStateTexture ;
										buttonobj[i].GetComponent<GUIItemButton>().setDisabled(false);
										Coinvalue[i].text = string.Empty;
										goldbar[i].gameObject.SetActive(false);
										gamesavemanager.UpdateIntDataInDevice("EnvironmentisSelected"+i,0,false);
								}
						}
						else
						{
								bgtexture[i].texture = MainGameManager.instance.NormalStateTexture ;
								buttonobj[i].GetComponent<GUIItemButton>().setDisabled(false);
								Coinvalue[i].text = TotalEnvironments[i].EnvironmentValue.ToString();

								if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
								{
										temptext[i].fontSize = 54;
										temptext[i].text = LanguageManager.Instance.GetTextValue("UnLock");
										temptext[i].color = Color.white;
										goldbar[i].gameObject.SetActive(true);
								}
								else
								{
										goldbar[i].gameObject.SetActive(false);
								}
								gamesavemanager.UpdateIntDataInDevice("EnvironmentisAvailable"+i,0,false);
						}
				}
		}
		
		/// <summary>
		/// Writes environment prices in Custom builds and hides the texts otherwise; the array must
		/// be at least as long as TotalEnvironments.
		/// </summary>
		public void AssignEnvironmentCoinvalue(GUIText[] CoinValuetext)
		{
				for(int i=0;i<TotalEnvironments.Length;i++)
				{
						if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
						{
								CoinValuetext[i].text = TotalEnvironments[i].EnvironmentValue.ToString();	
						}
						else
						{
								CoinValuetext[i].gameObject.SetActive(false);
						}
				}
		}
		
		public void SetSelectedEnvironmentInSelectionScreen(GUITexture EnvironmentTexture)
		{
				foreach(EnvironmentHandling Env in TotalEnvironments)
				{
						if(Env.isSelected == true)
						{
								EnvironmentTexture.texture = Env.SelectedEnvironmentTexture;
						}
				}
		}
		
		/// <summary>
		/// Loads the saved flags into memory: a stored value of 1 marks an item available or
		/// selected, and any other value clears the flag. Each selected ball or environment is
		/// applied to the materials as it is found, so if more than one index was saved as
		/// selected, the highest one ends up applied. The counts are read back inside the loops,
		/// with the current count passed as the value.
		/// </summary>
		public void RetrievingAllDataAfterSaving()
		{
				for(int i=0;i<TotalBallsinGame.Length;i++)
				{
						if(gamesavemanager.UpdateIntDataInDevice("BallisAvailable"+i,1,true)==1)
						{
								TotalBallsinGame[i].isAvailable = true;
						}
						else
						{
								TotalBallsinGame[i].isAvailable = false;
						}
				
						if(gamesavemanager.UpdateIntDataInDevice("BallisSelected"+i,1,true)==1)
						{
								TotalBallsinGame[i].isSelected = true;
								BallMaterial.mainTexture = TotalBallsinGame[i].BallTexture;
								Color ambientTemp = BallGlowMaterial.GetColor("_TintColor");
								ambientTemp = TotalBallsinGame[i].GlowColor;
								BallGlowMaterial.SetColor("_TintColor",ambientTemp);
								BallPhysicsMaterial.dynamicFriction = TotalBallsinGame[i].balldynamicfriction;
								BallPhysicsMaterial.staticFriction = TotalBallsinGame[i].ballstaticfriction;
								BallPhysicsMaterial.bounciness = TotalBallsinGame[i].ballbouncines;
						}
						else
						{
								TotalBallsinGame[i].isSelected = false;
						}
			
						ballcount=gamesavemanager.UpdateIntDataInDevice("BallCount",ballcount,true);
				}
		
				for(int i=0;i<TotalEnvironments.Length;i++)
				{
						if(gamesavemanager.UpdateIntDataInDevice("EnvironmentisAvailable"+i,1,true)==1)
						{
								TotalEnvironments[i].isAvailable = true;
						}
						else
						{
								TotalEnvironments[i].isAvailable = false;
						}
			
						if(gamesavemanager.UpdateIntDataInDevice("EnvironmentisSelected"+i,1,true)==1)
						{
								TotalEnvironments[i].isSelected = true;
								EnvironmentMaterial1.mainTexture = TotalEnvironments[i].EnvironmentTexture1;
								EnvironmentMaterial2.mainTexture = TotalEnvironments[i].EnvironmentTexture2;
								EnvironmentMaterial3.mainTexture = TotalEnvironments[i].EnvironmentTexture1;
								EnvironmentMaterial4.mainTexture = TotalEnvironments[i].EnvironmentTexture1;
								EnvironmentMaterial5.mainTexture = TotalEnvironments[i].EnvironmentTexture2;
								EnvironmentMaterial6.mainTexture = TotalEnvironments[i].EnvironmentTexture1;
								EnvironmentMaterial7.mainTexture = TotalEnvironments[i].EnvironmentTexture1;
						
								Color ambientTemp = Textmeshesmaterial.GetColor("_Color");
								ambientTemp = TotalEnvironments[i].textcolor;
								Textmeshesmaterial.SetColor("_Color",ambientTemp);
						}
						else
						{
								TotalEnvironments[i].isSelected = false;
						}
			
						environemntcount=gamesavemanager.UpdateIntDataInDevice("environemntcount",environemntcount,true);
				}
				
		}
		
		/// <summary>
		/// Reapplies the selected ball and environment from the in-memory flags without reading
		/// storage. An item qualifies only if both isAvailable and isSelected are true, and the
		/// last qualifying item in each array wins.
		/// </summary>
		public void SetBallAndEnvironmentBackToSelectedState()
		{
				foreach(BallHandling Ball in TotalBallsinGame)
				{
						if(Ball.isAvailable && Ball.isSelected)
						{
								BallMaterial.mainTexture = Ball.BallTexture;
								Color ambientTemp = BallGlowMaterial.GetColor("_TintColor");
								ambientTemp = Ball.GlowColor;
								BallGlowMaterial.SetColor("_TintColor",ambientTemp);
								BallPhysicsMaterial.dynamicFriction = Ball.balldynamicfriction;
								BallPhysicsMaterial.staticFriction = Ball.ballstaticfriction;
								BallPhysicsMaterial.bounciness = Ball.ballbouncines;
						}
				}
				
				foreach(EnvironmentHandling Env in TotalEnvironments)
				{
						if(Env.isAvailable && Env.isSelected)
						{
								EnvironmentMaterial1.mainTexture = Env.EnvironmentTexture1;
								EnvironmentMaterial2.mainTexture = Env.EnvironmentTexture2;
								EnvironmentMaterial3.mainTexture = Env.EnvironmentTexture1;
								EnvironmentMaterial4.mainTexture = Env.EnvironmentTexture1;
								EnvironmentMaterial5.mainTexture = Env.EnvironmentTexture2;
								EnvironmentMaterial6.mainTexture = Env.EnvironmentTexture1;
								EnvironmentMaterial7.mainTexture = Env.EnvironmentTexture1;
				
								Color ambientTemp = Textmeshesmaterial.GetColor("_Color");
								ambientTemp = Env.textcolor;
								Textmeshesmaterial.SetColor("_Color",ambientTemp);
						}
				}
		}	
		
		/// <summary>
		/// Completes a free-ball reward. FreeCoinsAwardManager marks the ball available, then the
		/// free-ball panel disables its free button, clears the video texture and enables its
		/// select button.
		/// </summary>
		public void FreeBallSuceeded()
		{
				FreeCoinsAwardManager.Instance.SetBallToAvailable();
				GetFreeBall.instance.FreeButton.setDisabled(true);
				GetFreeBall.instance.WatchVideo.texture = null;
				GetFreeBall.instance.SelectButton.setDisabled(false);
		}
}
